/*
 * Declares a property-change event whose handler reuses PropertyChangedEventArgs from
 * System.ComponentModel.
 */
using System.ComponentModel;

public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);

public interface INotifyPropertyChanged
{
	event PropertyChangedEventHandler PropertyChanged;
}

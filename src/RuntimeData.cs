using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Base of the runtime data components; tells listeners which property changed.
/// </summary>
public class RuntimeData : MonoBehaviour, INotifyPropertyChanged
{
	public event PropertyChangedEventHandler PropertyChanged;

	protected void OnPropertyChanged(string name, object value)
	{
		if (PropertyChanged != null)
		{
			PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
	}
}

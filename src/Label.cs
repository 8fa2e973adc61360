using System.ComponentModel;
using UnityEngine;

/// <summary>
/// ラベル
/// Its text is the text of the tk2dTextMesh on the same object. Bound to a Bindable property of a
/// RuntimeData Source, it shows that property's value in Format whenever PropertyChanged names it.
/// </summary>
public class Label : MonoBehaviour
{
    public RuntimeData Source;
    public string Property;
    public string Format = "{0}";

    public string Text
    {
        get { return GetComponent<tk2dTextMesh>().text; }
        set { GetComponent<tk2dTextMesh>().text = value; }
    }

    void OnEnable()
    {
        if (Source != null)
        {
            Source.PropertyChanged += OnPropertyChanged;
            Refresh();
        }
    }

    void OnDisable()
    {
        if (Source != null)
        {
            Source.PropertyChanged -= OnPropertyChanged;
        }
    }

    void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == Property)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        Text = string.Format(Format, Source.GetType().GetProperty(Property).GetValue(Source, null));
    }
}

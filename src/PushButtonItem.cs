/*
 * A grid tile with an on/off state, shown by activating either the On or the Off sprite object; X
 * and Y give its grid column and row.
 */
using UnityEngine;

public class PushButtonItem : MonoBehaviour
{
    public SpriteRenderer On;
    public SpriteRenderer Off;
    
    public int X;
    public int Y;

    public PushButtonItem()
    {

    }
    public PushButtonItem(int x, int y)
    {
        this.X = x;
        this.Y = y;
    }

    public bool _isOn = false;
	public bool IsOn
    {
        get
        {
            return _isOn;
        }

        // The setter always updates both sprite objects, even when the value is unchanged.
        set
        {
            _isOn = value;
			On.gameObject.SetActive(value);
			Off.gameObject.SetActive(!value);
        }
    }



    void Awake()
    {
        // Shows the Off sprite as soon as the tile is created.
        IsOn = (false);
    }

    public void Initialize(bool on)
    {
        IsOn = (on);
    }
}

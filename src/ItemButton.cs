/*
 * A Button with a selection state; setting Selected also shows or hides the optional Focus
 * highlight.
 */
using UnityEngine;

public class ItemButton : Button
{
    public MeshRenderer Sprite;
    public string Name;
    public GameObject Focus;

    [SerializeField]
    private bool selected;
    public bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            selected = value;
            if (Focus != null) Focus.SetActive(value);
        }
    }

    void Awake()
    {
        // Awake clears any serialized selection.
        Selected = false;
    }

    void Start()
    {
        // Start reapplies the stored value to Focus, so a selection made between Awake and Start
        // stays visible.
        Focus.SetActive(selected);
    }
}

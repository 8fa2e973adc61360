/*
 * Links a set of radio buttons, checks the one matching a value read by reflection, and reports
 * each new selection to a target with SendMessage.
 */
using UnityEngine;
using System.Reflection;

public sealed class RadioGroup : MonoBehaviour
{
    #region Fields
    public RadioButton[] Radios;

    public GameObject Target;
    public string Method;

    public GameObject Source;
    public string Component;
    public string Member;

    /// <summary>
    /// Cleared on disable; Initialize is called from Start.
    /// </summary>
    private bool mIsInitialized = false;
    #endregion

    #region Unity Game Object Pattern
    private void Start()
    {
        Initialize();
    }

    void OnDisable()
    {
        mIsInitialized = false;
    }
    #endregion

    #region Methods

    private void Initialize()
    {
        if (!mIsInitialized)
        {
            mIsInitialized = true;

            foreach (var radio in Radios)
            {
                radio.Group = this;
            }

            if (Source != null)
            {
                var comp = Source.GetComponent(Component);
                if(comp != null)
                {
                    // GetField with no flags finds only public fields. If the component or the
                    // field is missing, no radio's Checked state is changed.
                    FieldInfo field = comp.GetType().GetField(Member);
                    if(field != null)
                    {
                        string value = System.Convert.ToString(field.GetValue(comp));
                        foreach (var radio in Radios)
                        {
                            // The value is compared as a string: an int field holding 2 gives "2",
                            // which checks the radio whose Value is "2" and unchecks the others.
                            radio.Checked = radio.Value != null && radio.Value.Equals(value);
                            radio.UpdateState();
                        }
                    }
                }
            }
        }
    }

    public void Select(RadioButton button)
    {
        foreach (var radio in Radios)
        {
            // Exactly the pressed button becomes checked; the target gets its Value, and
            // DontRequireReceiver means no error is raised when the method is missing.
            radio.Checked = radio.Equals(button);
            if (radio.Checked && Target != null && !string.IsNullOrEmpty(Method))
            {
                Target.SendMessage(Method, radio.Value, SendMessageOptions.DontRequireReceiver);
            }
            radio.UpdateState();
        }
    }
    #endregion
}

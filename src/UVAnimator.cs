/*
 * Scrolls the main texture of the attached renderer's material by Speed texture units per second,
 * starting from the offset the texture had at Start.
 */
using UnityEngine;

public class UVAnimator : MonoBehaviour
{
	#region 🔹Type

	#endregion

	#region 🔹PublicField
    public Vector2 Speed;
    #endregion


    #region 🔹PublicMethod
    // Use this for initialization
    void Start ()
    {
        this.Offset = this.GetComponent<Renderer>().material.GetTextureOffset ("_MainTex");
    }
    
    // Update is called once per frame
    void Update ()
    {
        // The offset is never wrapped, so it keeps growing. For example, a Speed of (0.5, 0) moves
        // it 0.5 along x each second.
        this.Offset += this.Speed * Time.deltaTime;

        this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", this.Offset);
    }
    #endregion

    #region 🔹PrivateField
    private Vector2 Offset;
    #endregion

    #region 🔹PrivateMethod

    #endregion
}

/*
 * Drives a shader effect by writing a running time into the material's _TimeX property each frame,
 * and sets it back to 0 once it passes 100.
 */
using UnityEngine;

public class OldTV : MonoBehaviour
{
		private Material mMaterial;
		private float TimeX = 1.0f;
		void Start ()
		{
				mMaterial = GetComponent<Renderer>().material;
		}

		void Update ()
		{
				TimeX += Time.deltaTime;
				if (TimeX > 100f) {
						TimeX = 0;
				}     
				mMaterial.SetFloat ("_TimeX", TimeX);
		}
}

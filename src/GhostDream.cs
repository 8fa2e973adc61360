/*
 * Each frame, advances a time counter and writes it, along with the inspector's speed, colour and
 * distortion values, into the material of this object's MeshRenderer. The material is fetched
 * lazily and destroyed with the component.
 */
using UnityEngine;

public class GhostDream : MonoBehaviour
{
    public Shader SCShader;
    private float TimeX = 1.0f;
    private Vector4 ScreenResolution;
    private Material SCMaterial;

    [Range(0.0f, 100.0f)]
    public float Distortion = 6.0f;

    [Range(0.0f, 32.0f)]
    public float Speed = 5.0f;

    public Color _Color = Color.white;

    Material material
    {
        get
        {
            if (SCMaterial == null)
            {
                // Renderer.material gives this renderer its own material instance, so the values
                // set in Update affect only this object.
                SCMaterial = GetComponent<MeshRenderer>().material;
                SCMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return SCMaterial;
        }
    }

    void Update()
    {
        TimeX += Time.deltaTime;
        // The counter wraps to 0 once it passes 100. For example, 99.99 plus a 0.02 frame gives
        // 100.01, which resets to 0.
        if (TimeX > 100) TimeX = 0;
        material.SetFloat("_TimeX", TimeX);

        material.SetFloat("_Speed", Speed);
        material.SetColor("_Color", _Color);
        material.SetFloat("_Distortion", Distortion);
    }

    void OnDestroy()
    {
        // Frees the material instance the getter obtained, if it was ever requested.
        if (SCMaterial != null) Destroy(SCMaterial);
    }
}

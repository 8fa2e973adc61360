/*
 * Extends the panel's show and hide colour updates so that, after the base handling, the same
 * colour is also applied to plain meshes under Foreground, inactive ones included. Both overrides
 * run identical steps.
 */
using UnityEngine;

/// <summary>
/// Update mesh color panel.(25/02/2016)
/// </summary>
public class UpdateMeshColorPanel : Panel
{
    protected override void OnShowForeColorUpdate(Color color)
    {
        base.OnShowForeColorUpdate(color);

        MeshFilter[] meshFilters = Foreground.GetComponentsInChildren<MeshFilter>(true);
        foreach (MeshFilter meshFilter in meshFilters)
        {
            // Objects carrying a tk2d sprite or text mesh are skipped, so only other meshes are
            // recoloured here.
            if (meshFilter.GetComponent<tk2dBaseSprite>() == null &&
                meshFilter.GetComponent<tk2dTextMesh>() == null)
            {
                // Every vertex gets the same colour. For example, a four-vertex quad receives four
                // copies, and the material's _Color is then set to match.
                Color[] meshColors = new Color[meshFilter.mesh.vertices.Length];
                for (int i = 0; i < meshColors.Length; i++)
                {
                    meshColors[i] = color;
                }
                meshFilter.mesh.colors = meshColors;

                meshFilter.GetComponent<Renderer>().material.SetColor("_Color", color);
            }
        }
    }

    protected override void OnHideForeColorUpdate(Color color)
    {
        base.OnHideForeColorUpdate(color);

        MeshFilter[] meshFilters = Foreground.GetComponentsInChildren<MeshFilter>(true);
        foreach (MeshFilter meshFilter in meshFilters)
        {
            // Uses the same filter as the show path, so hiding recolours exactly the meshes that
            // showing did.
            if (meshFilter.GetComponent<tk2dBaseSprite>() == null &&
                meshFilter.GetComponent<tk2dTextMesh>() == null)
            {
                Color[] meshColors = new Color[meshFilter.mesh.vertices.Length];
                for (int i = 0; i < meshColors.Length; i++)
                { 
                    meshColors[i] = color;
                }
                meshFilter.mesh.colors = meshColors;

                meshFilter.GetComponent<Renderer>().material.SetColor("_Color", color);
            }
        }
    }
}

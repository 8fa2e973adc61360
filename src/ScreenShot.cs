/*
 * Captures the screen either to a file or into a Texture2D, or renders a camera into a square
 * texture through a temporary RenderTexture.
 */
using System;
using UnityEngine;

public class ScreenShot
{
	/// <summary>
	/// スクリーンショットの作成
	/// </summary>
	/// <param name="filename"></param>
	public void Capture(string filename)
	{
		Application.CaptureScreenshot(filename);
	}

	/// <summary>
	/// スクリーンショットの作成
	/// </summary>
	/// <returns></returns>
	public Texture2D Capture()
	{
		// ReadPixels copies from the currently active render target, here the screen, into a
		// texture with mipmaps.
		var capture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		capture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
		// Apply uploads the read pixels and rebuilds the mipmaps.
		capture.Apply();

		return capture;
	}

	/// <summary>
	/// Textureのキャプチャ
	/// </summary>
	/// <param name="camera"></param>
	/// <returns></returns>
	public Texture2D Capture(Camera camera)
	{
		return Capture(camera, 512);
	}

	public Texture2D Capture(Camera camera, int resolution)
	{
		// Square target with a 24-bit depth buffer; the one-argument overload uses 512.
		var rt = new RenderTexture(resolution, resolution, 24);
		camera.targetTexture = rt;

		//テクスチャにコピー(スクリーンショット風機能)用テクスチャ
		var capture = new Texture2D(resolution, resolution, TextureFormat.ARGB32, false);

		// The camera renders into rt while rt is its target, and rt must be made active before
		// ReadPixels can copy from it.
		camera.Render();
		RenderTexture.active = rt;
		capture.ReadPixels(new Rect(0, 0, resolution, resolution), 0, 0);

		// Both references are cleared before rt is destroyed, so neither the camera nor the active
		// target points at a destroyed texture.
		camera.targetTexture = null;
		RenderTexture.active = null;

		UnityEngine.Object.Destroy(rt);

		// The texture is returned without Apply, so its pixels are not yet uploaded for rendering.
		return capture;

	}
}

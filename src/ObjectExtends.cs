/*
 * Collects extension methods for Unity objects: time and lookup helpers, child clearing, string
 * encryption through Native, rich-text tag wrapping, single-axis position setters, layer setting,
 * 2D facing and color fades. Each ColorTo adds a new animator component and fills its fields. That
 * component's Start runs the tween and the component removes itself afterwards, so repeated calls
 * stack separate animators.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public static class ObjectExtends
{
    #region 🔹Float
    /// <summary>
    /// Second
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static int ToSecond (this float time)
    {
        // Keeps the seconds within a minute, rounded down, so 125.7 gives 5. A negative time keeps
        // its sign through %, so -5.5 gives -6.
        return Mathf.FloorToInt(time % 60);
    }

    #endregion

    #region 🔹IEnumerable
    /// <summary>
    /// Find
    /// </summary>
    /// <param name="array"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static GameObject Find(this IEnumerable array, string name)
    {
        // Every element is cast to GameObject, so any other element type throws
        // InvalidCastException. The first match by name wins, and no match gives null.
        foreach (GameObject go in array)
        {
            if (go.name == name)
            {
                return go;
            }
        }
        return null;
    }
    #endregion

    #region 🔹Transform
    /// <summary>
    /// 全体クリア
    /// </summary>
    public static void Clear(this Transform me)
    {
        // Destroy is deferred to the end of the frame, so the children are still present while the
        // loop runs and just after it returns.
        foreach (Transform child in me)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    public static void Clear(this Transform me, Func<Transform, bool> check)
    {
        foreach (Transform child in me)
        {
            if (check(child))
            {
                GameObject.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// With clearing true the callback runs before Destroy is called, and with false it runs after.
    /// Because Destroy is deferred, the child still exists in both cases.
    /// </summary>
    public static void Clear(this Transform me, Action<Transform> callback, bool clearing)
    {
        foreach (Transform child in me)
        {
            if (clearing)
                callback(child);

            GameObject.Destroy(child.gameObject);

            if (!clearing)
                callback(child);
        }
    }
    #endregion

    #region 🔹String
    /// <summary>
    /// 暗号化
    /// </summary>
    /// <returns></returns>
    public static string Encrypt(this string strString)
    {
        return Native.Encrypt(strString);
    }

    /// <summary>
    /// 暗号化解除
    /// </summary>
    /// <returns></returns>
    public static string Decrypt(this string strString)
    {
        return Native.Decrypt(strString);
    }
    #endregion

    #region 🔹Dictionary
    /// <summary>
    /// キーに対応する値を取得
    /// </summary>
    public static string GetValue(this Dictionary<string, string> me, string key)
    {
        // A missing key gives an empty string instead of an exception. A null key still throws
        // ArgumentNullException from ContainsKey.
        if (me.ContainsKey(key))
        {
            return me[key];
        }
        else
        {
            return string.Empty;
        }
    }
    #endregion

    #region 🔹テキスト効果
    /// <summary>
    /// These methods wrap text in Unity rich-text tags. For example, Size("Hi", 24) yields
    /// &lt;size=24&gt;Hi&lt;/size&gt;.
    /// </summary>
    public static string Bold(this string text)
    {
        return "<b>" + text + "</b>";
    }

    public static string Italic(this string text)
    {
        return "<i>" + text + "</i>";
    }

    public static string Size(this string text, int pixel)
    {
        return "<size=" + pixel + ">" + text + "</size>";
    }

    public static string Color(this string text, Color color)
    {
        // Color32 scales each channel from 0 to 1 up to 0 to 255. Each byte is written as two hex
        // digits in RGBA order, so opaque red becomes #FF0000FF.
        Color32 col = color;
        return "<color=#" + col.r.ToString("X2") + col.g.ToString("X2") + col.b.ToString("X2") + col.a.ToString("X2") + ">" + text + "</color>";
    }

    public static string Color(this string text, string rrggbbaa)
    {
        // The argument is inserted exactly as given, so a hex value must carry its own leading #.
        return "<color=" + rrggbbaa + ">" + text + "</color>";
    }
    #endregion

    #region 🔹座標系
    /// <summary>
    /// 座標X設定
    /// </summary>
    public static void SetX(this Transform me, float x)
    {
        // Vector3 is a struct, so to change one axis the whole vector is rebuilt and assigned
        // back.
        me.position = new Vector3(x, me.position.y, me.position.z);
    }

    /// <summary>
    /// 座標Y設定
    /// </summary>
    public static void SetY(this Transform me, float y)
    {
        me.position = new Vector3(me.position.x, y, me.position.z);
    }

    /// <summary>
    /// 座標Z設定
    /// </summary>
    public static void SetZ(this Transform me, float z)
    {
        me.position = new Vector3(me.position.x, me.position.y, z);
    }

    /// <summary>
    /// ローカル座標X設定
    /// </summary>
    public static void SetLocalX(this Transform me, float x)
    {
        me.localPosition = new Vector3(x, me.localPosition.y, me.localPosition.z);
    }

    /// <summary>
    /// ローカル座標Y設定
    /// </summary>
    public static void SetLocalY(this Transform me, float y)
    {
        me.localPosition = new Vector3(me.localPosition.x, y, me.localPosition.z);
    }

    /// <summary>
    /// ローカル座標Z設定
    /// </summary>
    public static void SetLocalZ(this Transform me, float z)
    {
        me.localPosition = new Vector3(me.localPosition.x, me.localPosition.y, z);
    }
    #endregion
    
    #region 🔹GameObject
    /// <summary>
    /// GameObjectのレイヤー設定
    /// </summary>
    /// <param name="me"></param>
    /// <param name="layer"></param>
    public static void SetLayer (this GameObject me, LayerMask layer)
    {
        SetLayer(me, layer, false);
    }

    /// <summary>
    /// GameObjectのレイヤー設定
    /// </summary>
    /// <param name="me"></param>
    /// <param name="layer"></param>
    public static void SetLayer (this GameObject me, LayerMask layer, bool recurrence)
    {
        // The LayerMask's integer value is stored directly as the layer number. Pass a value equal
        // to the layer index, such as 8, and not a bit mask such as 1 << 8.
        me.layer = layer;

        if (recurrence)
        {
            // With recurrence set, each child gets the same layer, and so do all deeper
            // descendants through the recursive call.
            foreach (Transform t in me.transform)
            {
                t.gameObject.layer = layer;

                SetLayer(t.gameObject, layer, recurrence);
            }
        }
    }
    #endregion

    #region 🔹Rotation
    public static void LookTarget (this Transform me, Vector3 target)
    {
        Vector3 pos = me.transform.position;
        target.x -= pos.x;
        target.y -= pos.y;

        // Takes the angle from this object to the target in the XY plane and subtracts 90 degrees,
        // so the local up axis faces the target. A target straight above gives 0 and one to the
        // right gives -90. Z coordinates are ignored.
        float angle = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg - 90;
        me.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    #endregion

    #region 🔹フェード系
    /// <summary>
    /// 透過率を変更する
    /// </summary>
    /// <param name="me">tk2dBaseSprite</param>
    /// <param name="toColor">settingColor</param>
    /// <param name="time">time</param>
    public static void ColorTo (this tk2dBaseSprite me, Color toColor, float time = 0.1f)
    {
        // The fields are filled right after AddComponent and before the new component's Start
        // runs, and Start reads them to begin the tween.
        var color = me.transform.gameObject.AddComponent<tk2dColorAnimator>();
        color.Sprite = me;
        color.FromColor = me.color;
        color.ToColor = toColor;
        color.time = time;
    }

    /// <summary>
    /// 透過率を変更する
    /// </summary>
    /// <param name="me">tk2dTextMesh</param>
    /// <param name="toColor">settingColor</param>
    /// <param name="time">time</param>
    public static void ColorTo (this tk2dTextMesh me, Color toColor, float time = 0.1f)
    {
        var color = me.transform.gameObject.AddComponent<tk2dColorAnimator>();
        color.Text = me;
        color.FromColor = me.color;
        color.ToColor = toColor;
        color.time = time;
    }

    /// <summary>
    /// 透過率を変更する
    /// </summary>
    /// <param name="me">tk2dBaseSprite</param>
    /// <param name="fromColor">formColor</param>
    /// <param name="toColor">toColor</param>
    /// <param name="time">time</param>
    public static void ColorTo (this tk2dBaseSprite me, Color fromColor, Color toColor, float time)
    {
        var color = me.transform.gameObject.AddComponent<tk2dColorAnimator>();
        color.Sprite = me;
        color.FromColor = fromColor;
        color.ToColor = toColor;
        color.time = time;
    }

    /// <summary>
    /// 透過率を変更する
    /// </summary>
    /// <param name="me">SpriteRenderer</param>
    /// <param name="toColor">toColor</param>
    /// <param name="time">time</param>
    public static void ColorTo (this SpriteRenderer me, Color toColor, float time = 0.1f)
    {
        var color = me.transform.gameObject.AddComponent<SpriteColorAnimator>();
        color.Sprite = me;
        color.FromColor = me.color;
        color.ToColor = toColor;
        color.time = time;
    }

    /// <summary>
    /// 透過率を変更する
    /// </summary>
    /// <param name="me">SpriteRenderer</param>
    /// <param name="fromColor">fromColor</param>
    /// <param name="toColor">toColor</param>
    /// <param name="time">time</param>
    public static void ColorTo (this SpriteRenderer me, Color fromColor, Color toColor, float time)
    {
        var color = me.transform.gameObject.AddComponent<SpriteColorAnimator>();
        color.Sprite = me;
        color.FromColor = fromColor;
        color.ToColor = toColor;
        color.time = time;
    }

    /// <summary>
    /// Colorを変更する
    /// </summary>
    /// <param name="me"></param>
    /// <param name="color"></param>
    public static void SetColor(this MeshFilter me, Color color)
    {
        // Only existing vertex colors are overwritten. A mesh with no color array has length 0 and
        // is left unchanged.
        var colors = me.mesh.colors;
        for (int i = 0; i < colors.Length; ++i)
        {
            colors[i] = color;
        }

        me.mesh.colors = colors;
    }

    /// <summary>
    /// 透過率を変更する
    /// </summary>
    public static void ColorTo(this MeshFilter me, Color toColor, float time = 0.1f)
    {
        var color = me.transform.gameObject.AddComponent<MeshColorAnimator>();
        color.Sprite = me;
        // The fade starts from opaque white, not from the mesh's current colors.
        color.FromColor = new Color(1f, 1f, 1f, 1f);
        color.ToColor = toColor;
        color.time = time;
    }

    /// <summary>
    /// 透過率を変更する
    /// </summary>
    public static void ColorTo(this MeshFilter me, Color fromColor, Color toColor, float time)
    {
        var color = me.transform.gameObject.AddComponent<MeshColorAnimator>();
        color.Sprite = me;
        color.FromColor = fromColor;
        color.ToColor = toColor;
        color.time = time;
    }

    /// <summary>
    /// Colorを変更する
    /// </summary>
    /// <param name="me"></param>
    /// <param name="property"></param>
    /// <param name="toColor"></param>
    public static void SetColor(this MeshRenderer me, string property, Color toColor)
    {
        // Renderer.material gives this renderer its own material instance, so other renderers
        // sharing the material are unaffected.
        me.material.SetColor(property, toColor);
    }

    /// <summary>
    /// 透過率を変更する
    /// </summary>
    /// <param name="me"></param>
    /// <param name="toColor"></param>
    /// <param name="time"></param>
    public static void ColorTo(this MeshRenderer me, string property, Color toColor, float time = 0.1f)
    {
        var color = me.transform.gameObject.AddComponent<MaterialColorAnimator>();
        color.Sprite = me;
        color.Property = property;
        // The tween starts from the property's current value on this renderer's material.
        color.FromColor = me.material.GetColor(property);
        color.ToColor = toColor;
        color.time = time;
    }

    /// <summary>
    /// 透過率を変更する
    /// </summary>
    /// <param name="me"></param>
    /// <param name="fromColor"></param>
    /// <param name="toColor"></param>
    /// <param name="time"></param>
    public static void ColorTo(this MeshRenderer me, string property, Color fromColor, Color toColor, float time)
    {
        var color = me.transform.gameObject.AddComponent<MaterialColorAnimator>();
        color.Sprite = me;
        color.Property = property;
        color.FromColor = fromColor;
        color.ToColor = toColor;
        color.time = time;
    }
    #endregion

    /// <summary>
    /// point1 supplies the minimum x and maximum y, and point2 the maximum x and minimum y, as a
    /// top-left and bottom-right corner would in y-up space. For example, (5, 5) clamped between
    /// (0, 3) and (4, 0) gives (4, 3). The vector is passed by value, so the caller must use the
    /// returned result.
    /// </summary>
    public static Vector2 Clamp(this Vector2 me, Vector2 point1, Vector2 point2)
	{
		if (me.x < point1.x) me.x = point1.x;
		if (me.y > point1.y) me.y = point1.y;
		if (me.x > point2.x) me.x = point2.x;
		if (me.y < point2.y) me.y = point2.y;
		return me;
	}
}

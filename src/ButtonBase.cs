/*
 * Base for buttons. It caches the sibling tk2dSprite and forwards press and release to an optional
 * shared ButtonStyle, which also resets the look each time the object is enabled. OnClick is empty
 * for subclasses to fill in, and IsEnable reports true for any object.
 */
using System;
using UnityEngine;


public abstract class ButtonBase : Control
{
    /// <summary>
    /// 画像のコントローラ
    /// </summary>
    [NonSerialized]
    public tk2dSprite Image;

    /// <summary>
    /// このボタンにセットされたゲームオブジェクトを保持。状態取得用
    /// </summary>
    public GameObject Tag;
	
	/// <summary>
	/// ボタンのスタイルを埋め込む（手動更新は手間）
	/// </summary>
	public ButtonStyle Style;

	private void Awake()
	{
		// Image stays null if no tk2dSprite is attached to the same object.
		Image = GetComponent<tk2dSprite>();
	}
	
	void OnEnable()
	{
		if (Style != null)
		{
			// The user flag is false because this reset on enable is not caused by user input.
			Style.SetButtonState(this, false, false);
		}
	}

	/// <summary>
	/// ボタン状態を更新
	/// </summary>
	/// <param name="pressed"></param>
	protected virtual void SetButtonState(bool pressed)
	{
		if (Style != null)
		{
			// ユーザーの操作です
			Style.SetButtonState(this, pressed, true);
		}
	}

	public override void OnPressed()
	{
		SetButtonState(true);
	}
	
	public override void OnRelease()
	{
		// インスタンスが存在しているなら
		if (gameObject.activeInHierarchy)
		{
			// Release only restyles while the object is active in the hierarchy; otherwise the
			// style is left untouched.
			SetButtonState(false);
		}
	}

    public virtual void OnClick(GameObject sender)
    {
            
    }

    public override bool IsEnable(GameObject obj)
    {
        return true;
    }
}

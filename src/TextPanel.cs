/*
 * Shows one line of localized dialogue at a time, with an optional face sprite on the left or
 * right, a background sized to the line count, and iTween-driven fades in and out. Lines arrive
 * through direct Show calls or the MSG_TEXT_EVENT notification, where a comma-separated payload
 * plays several lines four seconds apart while the game is locked. Localized text may start with
 * prefixes that set the face or hand the text to the typewriter, and may embed sound-effect and
 * camera-shake markers. Show returns how long the line stays up before its fade-out starts.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class TextPanel : Panel
{
	public Typewriter Text;
	public tk2dSlicedSprite Back;
	public tk2dBaseSprite Face;
	public string[] Faces;
	public bool IsShowFace;
	public Transform Left;
	public Transform Right;

	protected override void OnEscape()
	{
	}

	protected override void Start()
	{
		base.Start();

		// Starts hidden and fully transparent before any message arrives.
		Stop();

		// Registered here and removed in OnDestroy, so a destroyed panel stops receiving text
		// events.
		NotificationCenter.Instance.AddObserver(this, new Action<object>(Receive), "MSG_TEXT_EVENT");
	}

	private void OnDestroy()
	{
		NotificationCenter.Instance.RemoveObserver(this, "MSG_TEXT_EVENT");
	}
	
	public void Stop()
	{
		// Stops running fades first so an earlier fade-out can't hide the new line.
		iTween.Stop(base.gameObject);
		
		this.Text.gameObject.SetActive(false);
		this.Back.gameObject.SetActive(false);
		this.Face.gameObject.SetActive(false);
		
		this.Text.SpriteText.color = new Color(1f, 1f, 1f, 0f);
		this.Back.color = new Color(1f, 1f, 1f, 0f);
		this.Face.color = new Color(1f, 1f, 1f, 0f);
		
		this.Text.SpriteText.text = string.Empty;
	}

	public void Receive(object key)
	{
		var parameters = key.ToString().Split(',');
		
		// A comma in the payload means a sequence of keys; a single key is shown directly.
		if(parameters.Length>1)
		{
			StartCoroutine(ShowCoroutine(parameters));
		}
		else
		{
			this.Show(key.ToString());
		}
	}

	private IEnumerator ShowCoroutine(string[] keys)
	{
		// メッセージを台詞を喋らし終わるまで処理をロック.
		GameController.Instance.Lock();
		
		for (int i = 0; i < keys.Length; i++)
		{
			Show(keys[i].ToString());

			// 4秒間待機.
			yield return new WaitForSeconds(4f);
		}
		
		// Unlocks only after the last line's 4-second wait.
		GameController.Instance.UnLock();
	}
	
	public float Show(Strings key)
	{
		return Show(key.ToString());
	}
	
	public float Show(string tk)
	{
		return Show(tk, true);
	}

	public float Show(string tk, bool autoHide)
	{
		string key = tk;
		
		// Keys ending in "_A" switch to their "_B" variant while choko_splited is at Start, e.g.
		// "X_A" becomes "X_B".
		if(key.EndsWith("_A") && FlagManager.Instance.GetFlagStatus(ECEventFlags.choko_splited) == FlagStatus.Start)
		{
			key = key.Remove(key.Length-2) + "_B";
		}
		
		IsShowFace = false;
		if (!string.IsNullOrEmpty(key))
		{
			string text = Localize.Format(key);
			
			// フェイスチェック.
			if(text.StartsWith("@#"))
			{
				// After the "@#" prefix the third character is a face index into Faces or "-" for
				// none, and the fourth is "r" for right, anything else left; all four are removed,
				// so "@#2rHello" shows face 2 on the right with "Hello".
				IsShowFace = (Faces.Length > 0);

				string face = text.Substring(2, 1);
				
				if(face == "-")
				{
					// フェイスを表示しない.
					IsShowFace = false;
				}
				else
				{
					int index = Convert.ToInt32(face);
					Face.SetSprite(Faces[index]);
					
					string lr = text.Substring(3, 1);
					
					if(lr == "r")
					{
						Face.transform.SetParent(Right);
					}
					else
					{
						Face.transform.SetParent(Left);
					}
					
					Face.transform.transform.localPosition = Vector3.zero;
				}
				text = text.Substring(4);
			}
			else
			{
				// Without the prefix the first face sprite is set, but IsShowFace stays false, so
				// the face isn't shown.
				if(Faces.Length>0)
				{
					Face.SetSprite(Faces[0]);
				}
			}
			
			bool autoOff = false;
			
			// A "$$" prefix is removed and the text is handed to the typewriter's StartPrint
			// instead of being set directly.
			if(text.StartsWith("$$"))
			{
				text = text.Substring(2);
				autoOff = true;
			}
			
			// Showing the line already on screen changes nothing and only returns the timing.
			if (this.Text.Text != text)
			{
				Stop();
				this.Text.gameObject.SetActive(true);
				this.Back.gameObject.SetActive(true);
				
				if(IsShowFace)
				{
					Face.gameObject.SetActive(true);
				}
				
				// オートオフ.
				if(autoOff)
				{
					Text.StartPrint(text, 0.5f);
				}
				else
				{
					string temp = text;

					// SEの場合.
					var se = Regex.Match(text, @"\$\[.*\]\$");

					// A "$[name]$" marker plays that sound effect and is removed from the
					// displayed text.
					if (se.Success)
					{
						string seName = se.Value.Replace("$[", string.Empty).Replace("]$", string.Empty);
						GameManager.Sound.PlaySE(seName);
						temp = temp.Replace(se.Value, string.Empty);
					}
					else
					{
						Text.SpriteText.text = text;
					}

					// 振動の場合.
					var shake = Regex.Match(text, @"\$\#.*\#\$");
					// A "$#time,amount#$" marker shakes the game camera with those two numbers,
					// which must parse as floats, and is removed from the displayed text.
					if (shake.Success)
					{
						string param = shake.Value.Replace("$#", string.Empty).Replace("#$", string.Empty);
						string[] paramlist = param.Split(',');
						float time = Convert.ToSingle(paramlist[0]);
						float amount = Convert.ToSingle(paramlist[1]);
						iTween.ShakePosition(GameManager.Display.GameCamera.gameObject, iTween.Hash("time", time, "amount", new Vector3(amount, amount, 0)));
						temp = temp.Replace(shake.Value, string.Empty);
					}
					else
					{
						Text.SpriteText.text = text;
					}
					
					// The displayed text has its markers removed, while Text.Text keeps the full
					// localized line that the repeat check and the timing use.
					Text.SpriteText.text = temp;
					Text.Text = text;
				}

				int num = text.Split('\n').Length;
				
				// Background height is 60 for one line and 50 per line otherwise, e.g. 3 lines
				// give 150; the face then moves up by that height minus 60.
				this.Back.dimensions = new Vector2(800f, (float)((num == 1) ? 60 : (50 * num)));
				
				if(IsShowFace)
				{
					Face.transform.SetLocalY((num == 1) ? 0 : ((50 * num)-60));
				}
				
				// Over half a second the text fades to 0.8 alpha, the background to 0.6 black and
				// the face to full; only the text fade reports completion, carrying autoHide.
				iTween.ValueTo(base.gameObject, iTween.Hash(
					"from", new Color(1f, 1f, 1f, 0f), 
					"to", new Color(1f, 1f, 1f, 0.8f), 
					"time", 0.5, 
					"easetype", iTween.EaseType.linear,
					"onupdate", "OnColorUpdate", 
					"oncomplete", "OnShowCompleted", 
					"oncompleteparams", autoHide));
				
				iTween.ValueTo(base.gameObject, iTween.Hash(
					"from", new Color(0f, 0f, 0f, 0f), 
					"to", new Color(0f, 0f, 0f, 0.6f), 
					"time", 0.5, 
					"easetype", iTween.EaseType.linear,
					"onupdate", "OnBackColorUpdate"));
				
				if(IsShowFace)
				{
					iTween.ValueTo(base.gameObject, iTween.Hash(
						"from", new Color(1f, 1f, 1f, 0f), 
						"to", new Color(1f, 1f, 1f, 1f), 
						"time", 0.5, 
						"easetype", iTween.EaseType.linear,
						"onupdate", "OnFaceColorUpdate"));
				}
			}
		}
		// Display time is the character count times the typewriter delay plus 2.5 s, e.g. 40
		// characters at 0.05 give 4.5 s.
		return Text.Text.Length * Text.Delay + 2.5f;
	}

	private void OnColorUpdate(Color a)
	{
		Text.SpriteText.color = a;
	}

	private void OnBackColorUpdate(Color a)
	{
		Back.color = a;
	}

	private void OnFaceColorUpdate(Color a)
	{
		Face.color = a;
	}

	// 表示完了.
	private void OnShowCompleted(bool autoHide)
	{
		if (autoHide)
		{
			// Uses the same timing as Show's return value, so the fade-out starts when callers
			// expect the line to end.
			float delay = Text.Text.Length * Text.Delay + 2.5f;
			iTween.ValueTo(base.gameObject, iTween.Hash(
				"delay", delay, "from", new Color(1f, 1f, 1f, 0.8f), 
				"to", new Color(1f, 1f, 1f, 0f), 
				"time", 0.5, 
				"easetype", iTween.EaseType.linear,
				"onupdate", "OnColorUpdate", 
				"oncomplete", "OnHideCompleted"));
			
			iTween.ValueTo(base.gameObject, iTween.Hash(
				"delay", delay, "from", new Color(0f, 0f, 0f, 0.6f), 
				"to", new Color(0f, 0f, 0f, 0f), 
				"time", 0.5, 
				"easetype", iTween.EaseType.linear,
				"onupdate", "OnBackColorUpdate"));
			
			if(IsShowFace)
			{
				iTween.ValueTo(base.gameObject, iTween.Hash(
					"delay", delay, "from", new Color(1f, 1f, 1f, 1f), 
					"to", new Color(1f, 1f, 1f, 0f), 
					"time", 0.5, 
					"easetype", iTween.EaseType.linear,
					"onupdate", "OnFaceColorUpdate"));
			}
		}
	}

	private void OnHideCompleted()
	{
		// Clearing Text.Text lets the same line be shown again afterwards.
		Text.Text = string.Empty;
		Text.gameObject.SetActive(false);
		Back.gameObject.SetActive(false);
		Face.gameObject.SetActive(false);
	}
}

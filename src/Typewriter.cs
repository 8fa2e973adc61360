/*
 * Reveals a string on a text mesh one step every Delay seconds after an optional start delay,
 * driven from Update while isRunning is set. StartPrint, or OnEnable's auto start, resets the
 * shared StringBuilder and the counters. Each PrintText step copies style codes, runs embedded
 * sound and camera-shake tags, appends one character and, once the end is reached, fires
 * OnPrintComplete.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// タイプライター
/// </summary>
[RequireComponent(typeof(tk2dTextMesh))]
public class Typewriter : MonoBehaviour
{
	#region 🔹Type

	#endregion

	#region 🔹PublicField
    /// <summary>
    /// スプライトのテキスト
    /// </summary>
    public tk2dTextMesh SpriteText;

    /// <summary>
    /// 表示するテキストのキー
    /// </summary>
    public string localize;

    /// <summary>
    /// 表示するテキスト
    /// </summary>
    public string Text;

    /// <summary>
    /// ウェイト
    /// </summary>
    public float Delay = 0.3f;

    /// <summary>
    /// 現在表示している文字数
    /// </summary>
    private int CurrentChar;

    /// <summary>
    /// 自動起動
    /// </summary>
    public bool AutoStart;

    /// <summary>
    /// AutoStart遅延
    /// </summary>
    public float AutoStartDelay;

    /// <summary>
    /// 実行状態
    /// </summary>
    private bool isRunning;

    /// <summary>
    /// 表示が完了した時に実行したいAction
    /// </summary>
    public Action<Typewriter> OnPrintComplete;

    /// <summary>
    /// 表示が完了しているかを表す
    /// </summary>
    public bool IsCompleted;
    #endregion


    #region 🔹PublicMethod
    /// <summary>
    /// 実行開始時に呼び出されます
    /// </summary>
    private void OnEnable()
    {
        // Auto start gets its text from Localize.Format using the localize key, or the GameObject
        // name when the key is empty. It does nothing while a print is already running.
        if (AutoStart && !isRunning)
        {
            if (string.IsNullOrEmpty(localize))
            {
                StartPrint(Localize.Format(this.name), AutoStartDelay);
            }
            else
            {
                StartPrint(Localize.Format(localize), AutoStartDelay);
            }
        }
    }

    /// <summary>
    /// 無効化　または移動する時に呼び出されます
    /// </summary>
    private void OnDisable()
    {
        // Clearing the flag here means that re-enabling with AutoStart set starts over from the
        // first character. Without AutoStart the text stays half printed.
        isRunning = false;
    }


    /// <summary>
    /// 実行時に呼び出されます
    /// </summary>
    private void Awake()
    {
        SpriteText = GetComponent<tk2dTextMesh>();
        SpriteText.text = string.Empty;
    }

    /// <summary>
    /// タイプライター開始
    /// </summary>
    /// <param name="text">表示するテキスト</param>
    public void StartPrint(string text, float startDelay)
    {
        // Calls made while printing are ignored, so a new text cannot replace one in progress. The
        // current print must finish, or the component must be disabled, first.
        if (isRunning)
        {
            return;
        }
        isRunning = true;
        IsCompleted = false;
        this.Text = text;
        if (sb.Length > 0)
        {
            sb.Remove(0, sb.Length);
        }
        this.SpriteText.text = string.Empty;
        CurrentChar = 0;
        this.StartDelay = startDelay;
        this.printTime = 0;
        this.currentTime = 0;
    }

    /// <summary>
    /// アップデートする度に呼び出されます
    /// </summary>
    void Update()
    {
        //実行
        if (isRunning)
        {
            // currentTime only gates the start delay. Once it passes StartDelay, printTime counts
            // toward the next step and is reset to zero rather than reduced, so at most one step
            // runs per frame and leftover time is dropped. With Delay at 0.3, a ten-character text
            // takes about three seconds after the delay.
            currentTime += Time.deltaTime;

            if (currentTime >= this.StartDelay)
            {
                printTime += Time.deltaTime;

                if (printTime >= Delay)
                {
                    printTime = 0;
                    PrintText();
                }
            }
        }
    }

    /// <summary>
    /// テキストを表示
    /// </summary>
    private void PrintText()
    {
        // インラインスタイル
        if (Text.Length > CurrentChar)
        {
            // With inline styling on, a '^' code is copied whole in the same step as the next
            // visible character. That means the caret plus up to nine following characters,
            // stopping at the end of the text.
            if (this.SpriteText.inlineStyling == true && this.Text[this.CurrentChar] == '^')
            {
                for (var i = 0; i < 10 && CurrentChar < Text.Length; ++i)
                {
                    sb.Append(this.Text[CurrentChar++]);
                }
            }

            //効果音を再生する
            if (Text.Length > CurrentChar && Text[CurrentChar] == '$' && Text.Length > CurrentChar + 1 && Text[CurrentChar + 1] == '[')
            {
                // Handles a sound tag of the form $[name]$. nextindex counts the two opening and
                // two closing characters plus the name. For $[hit]$A at position 0 the name is
                // hit, nextindex ends at 7 and printing resumes at A, so the tag itself never
                // appears.
                int offset = CurrentChar + 2;
                int nextindex = 2;
                string fileName = string.Empty;
                for (int i = 0; i < Text.Length; i++)
                {
                    if (i < Text.Length - 2)
                    {
                        if (Text.Length > offset + i && Text[offset + i] == ']' && Text.Length > (offset + i + 1) && Text[offset + i + 1] == '$')
                        {
                            nextindex += 2;
                            break;
                        }

                        if (Text.Length > offset + i)
                        {
                            fileName += Text[offset + i];
                            nextindex++;
                        }
                    }
                }

                GameManager.Sound.PlaySE(fileName);
                this.CurrentChar += nextindex;
            }

            //画面エフェクトを再生する
            if (Text.Length > CurrentChar && Text[CurrentChar] == '$' && Text.Length > CurrentChar + 1 && Text[CurrentChar + 1] == '#')
            {
                // An effect tag of the form $#time,amount#$ is scanned the same way. For example,
                // $#0.5,0.2#$ shakes the game camera for 0.5 seconds by 0.2 on x and y.
                int offset = CurrentChar + 2;
                int nextindex = 2;
                string effect = string.Empty;
                for (int i = 0; i < Text.Length; i++)
                {
                    if (i < Text.Length - 2)
                    {
                        if (Text.Length > offset + i && Text[offset + i] == '#' && Text.Length > (offset + i + 1) && Text[offset + i + 1] == '$')
                        {
                            nextindex += 2;
                            break;
                        }

                        if (Text.Length > offset + i)
                        {
                            effect += Text[offset + i];
                            nextindex++;
                        }
                    }
                }

                // Both numbers are parsed with the current culture, and a tag without a comma
                // throws IndexOutOfRangeException at efs[1].
                var efs = effect.Split(',');
                var time = Convert.ToSingle(efs[0]);
                var amount = Convert.ToSingle(efs[1]);

                iTween.ShakePosition(GameManager.Display.GameCamera.gameObject, iTween.Hash(
                    "time", time,
                    "amount", new Vector3(amount, amount, 0f)
                ));

                this.CurrentChar += nextindex;
            }
        }

        // After any tags, one visible character is added, so an empty text adds nothing and
        // finishes on its first step.
        if (Text.Length > CurrentChar)
        {
            sb.Append(Text[CurrentChar++]);
        }

        SpriteText.text = sb.ToString();

        if (CurrentChar >= Text.Length)
        {
            isRunning = false;

            // The callback runs before IsCompleted is set, so inside it IsCompleted still reads
            // false.
            if (OnPrintComplete != null)
            {
                OnPrintComplete(this);
            }

            IsCompleted = true;
        }
    }

    /// <summary>
    /// 現在表示しているテキスト
    /// </summary>
    /// <param name="text">テキスト</param>
    public void SetText(string text)
    {
        // Writes straight to the mesh without touching the print state, so a running print
        // replaces this text on its next step.
        SpriteText = GetComponent<tk2dTextMesh>();
        SpriteText.text = text;
    }
    #endregion

    #region 🔹PrivateField
    private float currentTime;
    private float printTime;
    private System.Text.StringBuilder sb = new System.Text.StringBuilder();
    public float StartDelay;
    #endregion

    #region 🔹PrivateMethod

    #endregion
}

/*
 * Base panel behaviour that handles input each frame, but only while Showed and not blocked by
 * global fades or locks. It merges one touch and the left mouse button into a single phase and
 * position, then hit-tests colliders on LayerMask to press, release and click Control and
 * ButtonBase children. It also raises scroll hooks for subclasses. Escape calls OnEscape only when
 * the stack of pushed sub-panels is empty; a sub-panel leaves that stack when it is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelBase : MonoBehaviour
{

    #region Propeties

    /// <summary>
    /// Only colliders on these layers are hit-tested in Update.
    /// </summary>
    public LayerMask LayerMask;
    public bool Scrollable = false;
    /// <summary>
    /// Screen-space distance between the press point and the current point; a drag only counts as a
    /// scroll beyond it.
    /// </summary>
    public float ScrollDistance;//滑动临界值
    /// <summary>
    /// Makes Escape fire once per key press instead of every frame the key is held.
    /// </summary>
    bool IsEscapePressed = false;
    Transform mTouchStartObject;//滑动开始Transform
    Vector2 PressedPosition;
    /// <summary>
    /// These pressed flags gate the Moved branch, so the default phase with no input does not
    /// scroll.
    /// </summary>
    bool IsTouchPressed = false;
    bool IsMousePressed = false;
    public Camera GUICamera = null;
    /// <summary>
    /// Panel moves through Showing, Showed, Hideing and Hided; Stay is the initial value.
    /// </summary>
    public enum PanelStatus
    {//界面显示状态的枚举
        Stay,
        Showing,
        Showed,
        Hideing,
        Hided
    }

    //将被压栈的面板列表
    private Stack<PanelBase> SubPanels;
    //持有自己的面板
    private PanelBase Owner;

    /// <summary>
    /// Input is handled only while Showed, so taps during show or hide animations are ignored.
    /// </summary>
    public PanelStatus Status = PanelStatus.Stay;
    #endregion


    #region Virtual Methods



    protected virtual void Start()
    {
        // The stack is created here, so calling Push on this panel before its Start has run hits a
        // null stack.
        SubPanels = new Stack<PanelBase>();
        if (GUICamera == null)
        {
            // Falls back to the display's UI camera when none is set in the inspector.
            GUICamera = GameManager.Display.UICamera;
        }

    }

    protected virtual void Update()
    {
        if (Status != PanelStatus.Showed)
            return;
        // Global fade and lock flags suspend all input handling, including Escape.
        if (Singleton<GUIGroup>.Instance.IsFadeing)
        {
            return;
        }

        if (GameController.Instance.IsLock)
        {
            return;
        }
        if (GameController.Instance.IsLockUI)//手动加的锁
        {
            return;
        }


        //本地变量_在移动设备上模拟鼠标
        TouchPhase touchPhase = TouchPhase.Moved;
        // Moved is the default, but with no touch or mouse held the pressed flags are false, so
        // nothing happens.
        Vector2 mousePosition = Vector2.zero;

        //=============模拟开始==================
        #region 模拟
        if (Input.touchCount == 1)
        {
            // Input is read only when exactly one finger is down; two or more fingers are ignored.
            touchPhase = Input.GetTouch(0).phase;
            mousePosition = Input.GetTouch(0).position;
            IsTouchPressed = true;
        }
        else
        {
            IsTouchPressed = false;
        }

        // Mouse events checked later overwrite the touch phase and position in the same frame.
        if (Input.GetMouseButtonDown(0))
        {
            touchPhase = TouchPhase.Began;
            mousePosition = Input.mousePosition;
            IsMousePressed = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            touchPhase = TouchPhase.Ended;
            mousePosition = Input.mousePosition;
            IsMousePressed = false;
        }
        else if (Input.GetMouseButton(0))
        {
            touchPhase = TouchPhase.Moved;
            mousePosition = Input.mousePosition;
        }
        else
        {
            IsMousePressed = false;
        }
        #endregion
        //==========模拟结束===================

        #region 控件触控逻辑
        if (touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Began)
        {

            // The press point is stored only when Scrollable; both the threshold test and
            // OnScrolling measure from it.
            if (Scrollable)
            {
                if (touchPhase == TouchPhase.Began)
                {
                    PressedPosition = mousePosition;
                    OnPressed(mousePosition);
                }
                else if (touchPhase == TouchPhase.Ended)
                {
                    // Example: ScrollDistance 20, press at (100,100), release at (100,130); the
                    // distance is 30, so OnScrollFinish runs.
                    if (Vector2.Distance(PressedPosition, mousePosition) > ScrollDistance)
                    {
                        //按滑动方向确定移动距离
                        OnScrollFinish(PressedPosition, mousePosition);
                    }
                }
            }

            // A zero direction makes the raycast a point test at the pointer's world position.
            Vector2 position = (Vector2)(GUICamera.ScreenToWorldPoint(Input.mousePosition));
            RaycastHit2D hit = Physics2D.Raycast(position, Vector3.zero, Mathf.Infinity, LayerMask);
            if (hit.collider != null)
            {
                if (touchPhase == TouchPhase.Began)
                {
                    // IsChildOf is also true for the panel's own transform, so the panel's own
                    // collider counts as well.
                    if (hit.transform.IsChildOf(transform))
                    {
                        Control control = hit.transform.GetComponent<Control>();
                        if (control != null && control.IsEnable(gameObject))
                        {
                            // The pressed transform is remembered so the release can be sent to it
                            // even if the pointer ends elsewhere.
                            mTouchStartObject = hit.transform;
                            control.OnPressed();
                        }
                    }

                }
                else if (touchPhase == TouchPhase.Ended)
                {
                    if (mTouchStartObject != null)
                    {
                        // The finally block clears the press even if OnRelease or OnClick throws,
                        // so a stale target cannot carry over to the next touch.
                        try
                        {
                            Control control = mTouchStartObject.GetComponent<Control>();
                            if (control != null && control.IsEnable(gameObject))
                            {
                                control.OnRelease();
                            }
                            // A click fires only when the release lands on the same transform as
                            // the press.
                            if (mTouchStartObject == hit.transform)
                            {
                                ButtonBase button = mTouchStartObject.GetComponent<ButtonBase>();
                                if (button != null && button.IsEnable(gameObject))
                                {
                                    button.OnClick(gameObject);
                                }
                            }
                        }
                        finally
                        {
                            mTouchStartObject = null;
                        }
                    }

                }
            }
            else
            {
                // Releasing over no collider still releases the pressed control, without the
                // IsEnable check.
                if (touchPhase == TouchPhase.Ended)
                {
                    if (mTouchStartObject != null)
                    {
                        try
                        {
                            Control control = mTouchStartObject.GetComponent<Control>();
                            if (control != null)
                            {
                                control.OnRelease();
                            }
                        }
                        finally
                        {
                            mTouchStartObject = null;
                        }
                    }
                }
            }
        }
        else if (Scrollable && touchPhase == TouchPhase.Moved)
        {

            if ((IsTouchPressed) || (IsMousePressed))
            {

                // Example: threshold 20, press at (100,100), drag to (100,130); 30 > 20, so the
                // held control is released and scrolling starts. With no held control, every move
                // frame scrolls.
                if (mTouchStartObject == null || Vector2.Distance(PressedPosition, mousePosition) > ScrollDistance)
                {
                    if (mTouchStartObject != null)
                    {
                        try
                        {
                            Control control = mTouchStartObject.GetComponent<Control>();
                            if (control != null)
                            {
                                control.OnRelease();
                            }
                        }
                        finally
                        {
                            mTouchStartObject = null;
                        }
                    }
                    OnScrolling(PressedPosition, mousePosition);
                }
            }

        }
        #endregion
        // ESC back
        if (Input.GetKey(KeyCode.Escape))
        {
            if (!IsEscapePressed)
            {
                IsEscapePressed = true;
                if (Status == PanelStatus.Showed)
                {
                    // A pushed sub-panel blocks this panel's Escape until the sub-panel is
                    // disabled.
                    if (SubPanels.Count == 0)
                        OnEscape();
                }
            }

        }
        else
        {
            IsEscapePressed = false;
        }
    }
    #endregion



    #region Public Methods

    //压栈(设置持有面板,把面板GameObject加入链表)
    public void Push(PanelBase panel)
    {
        // The panel records this one as its owner, so that its OnDisable can pop it from this
        // stack later.
        panel.Owner = this;//赋值Owner属性给panel面板
        SubPanels.Push(panel);//添加panel面板到链表
    }

    //出栈
    void OnDisable()
    {
        //如果当前面板Owner不为空，那么就从Owner的面板栈中出栈
        if (Owner != null)
        {
            // This pops the top of the owner's stack, which is this panel only when sub-panels are
            // disabled in the reverse of their push order.
            Owner.SubPanels.Pop();
            Owner = null;
        }
    }

    #endregion

    #region Delegate Event Handler

    /// <summary>
    /// Hooks with no default behaviour. OnPressed runs on press when Scrollable, OnScrolling on
    /// each move frame past the threshold, and OnScrollFinish on a release past it.
    /// </summary>
    protected virtual void OnPressed(Vector2 position)
    {

    }

    protected virtual void OnReleased(Vector2 position)
    {

    }

    protected virtual void OnEscape()//返回事件
    {


    }

    protected virtual void OnScrolling(Vector2 oldPosition, Vector2 position)//滚屏事件中
    {


    }

    protected virtual void OnScrollFinish(Vector2 oldPosition, Vector2 position)//滚屏事件完毕
    {


    }



    #endregion

}

/*
 * Runs one explorable scene. Initialize finds the background and event layers, spawns a camera
 * over the background, works out the map bounds and starts music, then a coroutine shows an
 * optional title and initializes every event. Each frame, Update routes taps through the static
 * CheckEventHint, which raycasts under the pointer and gives ECTouchEvent colliders their OnTouch;
 * when the background has a size, CheckSlide lets the player drag the camera. Every camera move
 * passes through GetVaildPosition, which clamps the view to m_RegionOfMap. Exit and the Go methods
 * hand scene changes to GameController.
 */
using UnityEngine;
using System.Collections;

public class ECScene : MonoBehaviour
{
    /// <summary>
    /// Pointer travel in world units below which a press and release count as a tap, and below
    /// which a drag does not move the camera.
    /// </summary>
    protected static float ActiveMoveDistance = 30f;

    public bool Debugable = false;

    public string Date;

    public bool IsShowController;

    public bool IsShowExit;

    public string RightScene;

    public string LeftScene;

    public string BackScene;

    public Vector2 DefaultPosition;

    public Object Music;

    public Camera SceneCameraPrefab;

    public Camera SceneCamera;

    [SerializeField]
    protected ECBackgroundLayer BackgroundLayer;

    [SerializeField]
    protected ECEventLayer EventLayer;

    /// <summary>
    /// Stores corners rather than a size: x and y are the left and top edges, and width and height
    /// are the right and bottom edges.
    /// </summary>
    [SerializeField]
    protected Rect m_RegionOfMap;

    /// <summary>
    /// Static, so every scene and ECSmartItem share one tap start point, which is written on press
    /// and read on release.
    /// </summary>
    protected static Vector2 m_TouchBeganPos;

    protected Vector2 m_SlideTouchBeganPos;

    protected Vector2 m_CameraTouchBeganPos;

    /// <summary>
    /// Only y and height are read, as extra vertical slack at the top and bottom of the map.
    /// </summary>
    public Rect Margin;

    public virtual void Start()
    {
    }

    /// <summary>
    /// Must run before Update, which relies on SceneCamera, EventLayer and the map region set here.
    /// </summary>
    public virtual void Initialize(bool quick)
    {
        //数据赋值
        BackgroundLayer = GetComponentInChildren<ECBackgroundLayer>();
        EventLayer = GetComponentInChildren<ECEventLayer>();

        //  layer位移后移
        EventLayer.transform.localPosition = Vector3.back * 100;

        // Camera初始化
        SceneCamera = Instantiate<Camera>(SceneCameraPrefab);
        SceneCamera.transform.parent = this.transform;
        // Centres the camera on the background's default position, 1000 units back along z;
        // MoveCamera keeps that z afterwards.
        SceneCamera.transform.localPosition = new Vector3(BackgroundLayer.DefaultPosition.x, BackgroundLayer.DefaultPosition.y, 0) + Vector3.back * 1000f;

        // 不可以拖动
        Vector2 backgroundSize = BackgroundLayer.Size;
        // Sliding is off only when both dimensions are zero or negative; a size of (1500, 0) still
        // enables it.
        if (backgroundSize.x <= 0 && backgroundSize.y <= 0)
        {
            canSlide = false;
        }
        else
        {
            canSlide = true;
        }

        // Centred on the origin: a 2000 x 1000 background gives x -1000, y 500, width 1000 and
        // height -500.
        m_RegionOfMap = new Rect(backgroundSize.x / -2, backgroundSize.y / 2, backgroundSize.x / 2, backgroundSize.y / -2);

        // Music
        if (Music != null)
        {
            GameManager.Sound.PlayBGM(Music.name, 3f);
        }

        StartCoroutine(this.InitializeCoroutine(quick));
    }

    public IEnumerator InitializeCoroutine(bool quick)
    {
        if (!quick)
        {
            // The key comes from the upper-cased object name with the clone suffix removed, so
            // "Hall(Clone)" gives "LK_RN_HALL"; upper-casing first is what lets "(CLONE)" match.
            var title = Localize.Format("LK_RN_" + this.gameObject.name.ToUpper().Replace("(CLONE)", string.Empty));
            if (!string.IsNullOrEmpty(title))
            {
                // Shows the title after 1 second and hides it 3 seconds later, which delays event
                // setup by about 4 seconds.
                yield return new WaitForSeconds(1);
                Singleton<GUIGroup>.Instance.ShowTitlePanel(this.gameObject.name);
                yield return new WaitForSeconds(3);
                Singleton<GUIGroup>.Instance.Title.Hide();
            }
        }

        // Script Start
        GameController.Instance.UnLock();
        // Inactive children are included, so hidden events are initialized as well.
        ECEvent[] events = EventLayer.GetComponentsInChildren<ECEvent>(true);

        for (int i = 0; i < events.Length; i++)
        {
            events[i].Initialize();
        }
    }

    protected virtual void Update()
    {
        // Input is ignored while the controller is locked or hint or sub UI is showing.
        CheckEventHint(
            this.SceneCamera,
            GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUI || Singleton<GUIGroup>.Instance.IsSubShowed,
            (hit2D) =>
            {
                var clef = hit2D.collider.GetComponent<ECLightMaskEvent>();
                if (clef != null)
                {
                    NotificationCenter.Instance.PostNotification(MSG.TEXT_EVENT, Strings.LK_COMMON_01.ToString());
                    Vector2 touchPosition = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
                    Singleton<EffectController>.Instance.ShowTouchEffect(touchPosition);

                    // Returning true ends CheckEventHint at once, so no ECTouchEvent, default
                    // effect or SCENE_TAPED follows a light-mask tap.
                    return true;
                }

                return false;
            });

        if (canSlide)
        {
            CheckSlide();
        }
    }

    /// <summary>
    /// Handles both press and release of the primary button; returning true from checkFunc ends all
    /// further handling.
    /// </summary>
    public static void CheckEventHint(Camera testCamera, bool ignoreCondition, System.Func<RaycastHit2D, bool> checkFunc)
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (ignoreCondition)
            {
                return;
            }

            m_TouchBeganPos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (ignoreCondition)
            {
                return;
            }

            Vector2 endPos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
            // Travel of 30 units or more counts as a drag, so no hit test, effect or notification
            // happens.
            if (Vector2.Distance(endPos, m_TouchBeganPos) >= ActiveMoveDistance)
            {
                return;
            }

            // With events locked, the raycast is skipped, but the default effect and SCENE_TAPED
            // still happen.
            if (!GameController.Instance.IsLockEvent)
            {
                var sourcePos = testCamera.ScreenToWorldPoint(Input.mousePosition);
                // A zero direction returns every 2D collider under the point; this uses
                // testCamera, while endPos uses the UI camera.
                var allRaycastHit2d = Physics2D.RaycastAll(sourcePos, Vector2.zero);
                foreach (var hit in allRaycastHit2d)
                {
                    if (hit.collider != null)
                    {
                        if (checkFunc != null)
                        {
                            if (checkFunc(hit))
                            {
                                return;
                            }
                        }

                        var ectouchEvent = hit.collider.GetComponent<ECTouchEvent>();

                        if (ectouchEvent != null)
                        {
                            // False lets the loop try the next collider; true stops it.
                            if (ectouchEvent.OnTouch())
                            {
                                if (ectouchEvent.ShowCustomizeTouchEffect != null)
                                {
                                    // A custom effect that returns true replaces the default
                                    // effect and the notification; false falls through to them.
                                    if (ectouchEvent.ShowCustomizeTouchEffect(endPos))
                                    {
                                        return;
                                    }
                                    break;
                                }

                                break;
                            }
                        }
                    }
                }
            }

            Singleton<EffectController>.Instance.ShowTouchEffect(endPos);
            NotificationCenter.Instance.PostNotification(MSG.SCENE_TAPED, endPos);
        }
    }

    public void CheckSlide()
    {
        var touchCount = Input.touchCount;
        if (touchCount > 1)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUI || Singleton<GUIGroup>.Instance.IsSubShowed)
            {
                return;
            }

            // Subtracting the camera position gives a pointer offset that stays valid while the
            // camera moves beneath it.
            m_SlideTouchBeganPos = SceneCamera.ScreenToWorldPoint(Input.mousePosition) - SceneCamera.transform.position;
            m_CameraTouchBeganPos = SceneCamera.transform.localPosition;
        }
        else if (Input.GetMouseButton(0))
        {
            if (GameController.Instance.IsLock || Singleton<GUIGroup>.Instance.IsHintedUI || Singleton<GUIGroup>.Instance.IsSubShowed)
            {
                return;
            }

            Vector2 movedStandard = SceneCamera.ScreenToWorldPoint(Input.mousePosition) - SceneCamera.transform.position;

            // Dead zone of 30 units; beyond it the full offset applies, with no 30 deducted.
            if (Vector2.Distance(m_SlideTouchBeganPos, movedStandard) < ActiveMoveDistance)
            {
                return;
            }

            // Moves the camera opposite to the drag: start offset (100, 0), current offset (40, 0)
            // and camera start (0, 0) give target x 60.
            Vector2 offset = m_SlideTouchBeganPos - movedStandard;
            var targetX = offset.x + m_CameraTouchBeganPos.x;
            var targetY = offset.y + m_CameraTouchBeganPos.y;

            MoveCamera(targetX, targetY);
        }
    }

    private bool canSlide;

    /// <summary>
    /// Returns corners in m_RegionOfMap's form: orthographic size 320 and aspect 1.5 at (0, 0) give
    /// x -480, y 320, width 480 and height -320.
    /// </summary>
    private Rect CalculateSizeOfView(Vector2 targetPosition)
    {
        float height = 2f * this.SceneCamera.orthographicSize;
        float width = height * this.SceneCamera.aspect;

        var left = (new Vector2(-width / 2, height / 2)) + targetPosition;
        var right = (new Vector2(width / 2, -height / 2)) + targetPosition;

        var positions = new Rect(left.x, left.y, right.x, right.y);

        return positions;
    }

    /// <summary>
    /// Every check compares against the view computed once, for the requested position.
    /// </summary>
    public Vector3 GetVaildPosition(Vector3 position)
    {
        var validPosition = position;

        var cameraRect = CalculateSizeOfView(validPosition);

        // With the map's left edge at -1000 and a view width of 960, x -700 puts the view's left
        // edge at -1180, so x rises by 180 to -520.
        if (m_RegionOfMap.x > cameraRect.x)
        {
            validPosition.x += m_RegionOfMap.x - cameraRect.x;
        }

        if (m_RegionOfMap.width < cameraRect.width)
        {
            validPosition.x -= cameraRect.width - m_RegionOfMap.width;
        }

        // The view's top edge may rise up to Margin.y above the map's top edge before it is pulled
        // down.
        if (m_RegionOfMap.y < (cameraRect.y - Margin.y))
        {
            validPosition.y -= (cameraRect.y - Margin.y) - m_RegionOfMap.y;
        }

        // The view's bottom edge may drop up to Margin.height below the map's bottom edge before
        // it is pushed up.
        if (m_RegionOfMap.height > (cameraRect.height + Margin.height))
        {
            validPosition.y += m_RegionOfMap.height - (cameraRect.height + Margin.height);
        }

        return validPosition;
    }

    public void MoveCamera(float x, float y)
    {
        var newPos = GetVaildPosition(new Vector3(x, y));

        // GetVaildPosition returns z 0, so the camera's depth is restored here.
        newPos.z = this.SceneCamera.transform.localPosition.z;

        SceneCamera.transform.localPosition = newPos;
    }

    private void OnDrawGizmos()
    {
        if (SceneCamera != null)
        {
            var size = CalculateSizeOfView(SceneCamera.transform.position);
            Gizmos.DrawSphere(new Vector2(size.x, size.y), 50);
            Gizmos.DrawSphere(new Vector2(size.width, size.height), 50);
        }
    }

    public virtual void MoveLeft()
    {
    }

    public virtual void MoveForwad()
    {
    }

    public virtual void MoveRight()
    {
    }

    /// <summary>
    /// Acts on the first navigation entry whose Source matches the current source, with null and
    /// empty counted as equal; nothing happens if no entry matches.
    /// </summary>
    public virtual void Exit()
    {
        var paths = MasterDatas.Navigations[Singleton<Navigation>.Instance.CurrentScene];
        for (int i = 0; i < paths.Count; ++i)
        {
            var data = paths[i];

            // && binds tighter than ||, so this reads as both empty, or exactly equal.
            if (string.IsNullOrEmpty(Singleton<Navigation>.Instance.CurrentSource) && string.IsNullOrEmpty(data.Source) ||
                data.Source == Singleton<Navigation>.Instance.CurrentSource)
            {
                Singleton<Navigation>.Instance.CurrentX = data.X;
                Singleton<Navigation>.Instance.CurrentY = data.Y;
                Singleton<Navigation>.Instance.CurrentDirection = data.Direction;
                Persistence.SetValue(SaveKeys.CurrentX, Singleton<Navigation>.Instance.CurrentX);
                Persistence.SetValue(SaveKeys.CurrentY, Singleton<Navigation>.Instance.CurrentY);
                Persistence.SetValue(SaveKeys.CurrentDirection, Singleton<Navigation>.Instance.CurrentDirection);
                Persistence.Save();

                // Quick entries switch at once; the others load after a fade.
                if (data.IsQuick)
                {
                    if (!string.IsNullOrEmpty(data.Sound))
                    {
                        GameManager.Sound.PlaySE(data.Sound);
                    }

                    GameController.Instance.GoToSceneQuick(data.To, data.Source2);
                }
                else
                {
                    if (!string.IsNullOrEmpty(data.Sound))
                    {
                        GameManager.Sound.PlaySE(data.Sound);
                    }

                    Singleton<GUIGroup>.Instance.Fade(() => GameController.Instance.LoadScene(data.To, data.Source2));
                }

                break;
            }
        }
    }

    /// <summary>
    /// Compares the enum member name with each child's Flag, inactive children included, and
    /// returns the first match or null.
    /// </summary>
    private ECEvent GetECEventByFlag(ECEventFlags flag)
    {
        var ecEvents = GetComponentsInChildren<ECEvent>(true);
        for (var i = 0; i < ecEvents.Length; ++i)
        {
            if (ecEvents[i].Flag == flag.ToString())
            {
                return ecEvents[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Quick switches with an empty source; GoRight and GoBack do the same.
    /// </summary>
    public void GoLeft()
    {
        GameController.Instance.GoToSceneQuick(LeftScene, string.Empty);
    }

    public void GoRight()
    {
        GameController.Instance.GoToSceneQuick(RightScene, string.Empty);
    }

    public void GoBack()
    {
        GameController.Instance.GoToSceneQuick(BackScene, string.Empty);
    }
}

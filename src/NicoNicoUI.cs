/*
 * Controls the recording and live-publishing UI backed by the NicoNico plugin. It deactivates
 * itself when the service is not enabled. It switches the start and stop buttons from a publishing
 * flag, and places the camera preview and comment area on screen. Start subscribes to the plugin's
 * events; recording and publishing start and stop events all drive the same flag, and OnDestroy
 * unsubscribes. StartRecording builds a localized title, description and tags and opens the
 * publish view. When the plugin reports it is ready, OnReadyForPublishing applies a cover layout
 * and starts publishing.
 */
using UnityEngine;

public class NicoNicoUI : MonoBehaviour
{
    [SerializeField] GameObject startRecordingButton;
    [SerializeField] GameObject stopRecordingButton;
    bool publishing;
    public Transform CameraLeftTop;
    public Transform CameraRightBottom;

    public Transform CommentLeftTop;
    public Transform CommentRightBottom;

    void Start()
    {
        // When the service is disabled, the object is deactivated before PreparePublish, so it
        // never subscribes to events.
        if (!NicoNico.SharedInstance.IsEnabled)
        {
            gameObject.SetActive(false);
            return;
        }
        publishing = false;
        ShowRecordingButton();
        PreparePublish();
    }

    public Texture2D GetBackgroundTexture()
    {
        Texture2D texture = Resources.Load<Texture2D>("niconico_background");
        return texture;
    }

    void OnEnable()
    {
		// OnEnable can run before the shared instance exists, so it returns early in that case.
		if (NicoNico.SharedInstance == null)
		{
			return;
		}
        // Any exception from the plugin while syncing buttons is caught, so enabling the object
        // does not throw.
        try
        {
            if (!NicoNico.SharedInstance.IsEnabled)
            {
                gameObject.SetActive(false);
                return;
            }
            ShowRecordingButton();
        }catch{}					
    }
    /// <summary>
    /// Shows the start button while idle and the stop button while publishing; either reference may
    /// be unassigned. It then refreshes the preview and comment placement.
    /// </summary>
    void ShowRecordingButton()
    {
        if (startRecordingButton != null)
        {
            startRecordingButton.SetActive(!publishing);
        }
        if (stopRecordingButton != null)
        {
            stopRecordingButton.SetActive(publishing);
        }
        UpdateCameraPosition();
    }
    
    void PreparePublish()
    {
        NicoNico.SharedInstance.ReadyForPublishing += OnReadyForPublishing;
        NicoNico.SharedInstance.StartedPublishing += OnStartedPublishing;
        NicoNico.SharedInstance.StoppedPublishing += OnStoppedPublishing;
        // Recording events reuse the publishing handlers, so either kind of start or stop toggles
        // the same flag.
        NicoNico.SharedInstance.StartedRecording += OnStartedPublishing;
        NicoNico.SharedInstance.StoppedRecording += OnStoppedPublishing;
    }

    void OnDestroy()
    {
        UnregisterCallbacks();
    }

    void UnregisterCallbacks()
    {
        // Removes the same five handlers that PreparePublish added, so the plugin does not call
        // into a destroyed object.
        NicoNico.SharedInstance.ReadyForPublishing -= OnReadyForPublishing;
        NicoNico.SharedInstance.StartedPublishing -= OnStartedPublishing;
        NicoNico.SharedInstance.StoppedPublishing -= OnStoppedPublishing;
        NicoNico.SharedInstance.StartedRecording -= OnStartedPublishing;
        NicoNico.SharedInstance.StoppedRecording -= OnStoppedPublishing;      
    }

    public void StartRecording()
    {
        NicoNico.SharedInstance.Authenticate();
        NicoNico.User user = NicoNico.SharedInstance.CurrentUser;

        string title = Localize.Format(Strings.LK_NICO_TITLE_DEFAULT);

        // A user with a non-empty nickname gets the personal title; otherwise the default title
        // stays.
        if (user != null && user.NickName.Length > 0)
        {
            title = Localize.Format(Strings.LK_NICO_TITLE_USER, user.NickName);
        }
        string description = Localize.Format(Strings.LK_NICO_DESCRIPTION);
        // Tags come from one localized comma-separated string: "a,b,c" gives three tags, and
        // spaces next to the commas are kept.
        string[] tagsArray = Localize.Format(Strings.LK_NICO_TAGS).Split(',');
        System.Collections.Generic.List<string> tags = new System.Collections.Generic.List<string>(tagsArray.Length);

        for (int i = 0; i < tagsArray.Length; i++)
        {
            tags.Add(tagsArray[i]);
        }
        NicoNico.SharedInstance.ShowPublishView(title, description, tags);
    }

    public void StopRecording()
    {
        NicoNico.SharedInstance.ShowPublishMenu();
    }

    void OnReadyForPublishing(NicoNicoPublisher publisher)
    {
        NicoNicoPublisher.VideoCompositionLayout layout = new NicoNicoPublisher.VideoCompositionLayout(NicoNicoPublisher.VideoCompositionLayout.Pattern.Cover, GetBackgroundTexture(), false, false);
        // The layout uses the bundled background texture and is assigned before publishing starts;
        // positions are refreshed first as well.
        publisher.PublishVideoCompositionLayout = layout;
        UpdateCameraPosition();
        NicoNico.SharedInstance.Publisher.StartPublishing();
    }

    void UpdateCameraPosition()
    {
        // The preview is only positioned when the plugin has a camera; comment placement is
        // updated either way.
        if (NicoNico.SharedInstance.Camera != null)
        {
            Vector3 LeftTop = GameManager.Display.UICamera.WorldToScreenPoint(CameraLeftTop.transform.position);
            Vector3 RightBottom = GameManager.Display.UICamera.WorldToScreenPoint(CameraRightBottom.transform.position);

            // Absolute differences keep the size positive whatever the corner order; corners at x
            // 100 and 300 give a width of 200.
            NicoNico.SharedInstance.Camera.PreviewWidth = Mathf.Abs(LeftTop.x - RightBottom.x);
            NicoNico.SharedInstance.Camera.PreviewHeight = Mathf.Abs(LeftTop.y - RightBottom.y);
            NicoNico.SharedInstance.Camera.PreviewPositionX = LeftTop.x;
            // Screen y counts up from the bottom, so subtracting from Screen.height measures from
            // the top: height 1080 and y 900 give 180.
            NicoNico.SharedInstance.Camera.PreviewPositionY = Screen.height - LeftTop.y;
        }

        UpdateCommentPosition();
    }

    void UpdateCommentPosition()
    {
        if (NicoNico.SharedInstance.Publisher != null)
        {
            Vector3 LeftTop = GameManager.Display.UICamera.WorldToScreenPoint(CommentLeftTop.transform.position);
            Vector3 RightBottom = GameManager.Display.UICamera.WorldToScreenPoint(CommentRightBottom.transform.position);
            // This rect from the comment anchors is set and logged, then replaced below, so only
            // the later rect stays in effect.
            NicoNico.SharedInstance.Publisher.CommentStageRect = new Rect(LeftTop.x, RightBottom.y, RightBottom.x, LeftTop.y - RightBottom.y);
            Debug.Log("Auto:" + new Rect(LeftTop.x, RightBottom.y, RightBottom.x, LeftTop.y - RightBottom.y));

            //自訂
            float bottomHeight = Screen.height * 0.1f;

            // The comment area spans the full width and starts 10% up the screen: a
            // 1000-pixel-tall screen gives y 100 and height 900.
            NicoNico.SharedInstance.Publisher.CommentStageRect = new Rect(0, bottomHeight, 
                                                                          Screen.width, Screen.height - bottomHeight);
            Debug.Log("Screen:" + new Rect(0, bottomHeight,
                                                                          Screen.width, Screen.height - bottomHeight));
        }
    }

    void OnStartedPublishing()
    {
        // Reached from both publishing and recording starts; OnStoppedPublishing mirrors this for
        // stops.
        publishing = true;
        ShowRecordingButton();
    }

    void OnStoppedPublishing()
    {
        publishing = false;
        ShowRecordingButton();
    }
}

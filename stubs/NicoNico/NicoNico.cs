// Stands in for the NicoNico live streaming SDK: a plain stand-in, no streaming happens; events come in the order a real session reports them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NicoNico
{
    public class User
    {
        public string NickName = "";
    }

    public class CameraPreview
    {
        public float PreviewWidth, PreviewHeight, PreviewPositionX, PreviewPositionY;
    }

    public static NicoNico SharedInstance { get; } = new NicoNico();

    public bool IsEnabled { get { return true; } }
    public User CurrentUser { get; private set; }
    public CameraPreview Camera { get; } = new CameraPreview();
    public NicoNicoPublisher Publisher { get; private set; }

    public event Action<NicoNicoPublisher> ReadyForPublishing;
    public event Action StartedPublishing, StoppedPublishing, StartedRecording, StoppedRecording;

    public void Authenticate()
    {
        Debug.Log("NicoNico.Authenticate");
        if (CurrentUser == null) CurrentUser = new User();
    }

    public void ShowPublishView(string title, string description, List<string> tags)
    {
        Debug.Log("NicoNico.ShowPublishView " + title);
        Publisher = new NicoNicoPublisher(this);
        if (ReadyForPublishing != null) ReadyForPublishing(Publisher);
    }

    public void ShowPublishMenu()
    {
        Debug.Log("NicoNico.ShowPublishMenu");
        if (StoppedPublishing != null) StoppedPublishing();
    }

    internal void OnStartedPublishing()
    {
        if (StartedPublishing != null) StartedPublishing();
    }
}

/*
 * Notification names passed to NotificationCenter; observers must use these exact strings, some of
 * which lack the MSG_ prefix. ECScene.CheckEventHint posts SCENE_TAPED with the tap point in
 * UI-camera world space, and TEXT_EVENT carries a text key string.
 */
using UnityEngine;

public class MSG : MonoBehaviour
{
    /// <summary>
    /// 文字事件
    /// </summary>
    public const string TEXT_EVENT = "MSG_TEXT_EVENT";
    /// <summary>
    /// 详细页面
    /// </summary>
    public const string DETAIL_EVENT = "MSG_DETAIL_EVENT";
    /// <summary>
    /// 场景转换
    /// </summary>
    public const string CHANGE_SCENE = "CHANGE_SCENE";
    /// <summary>
    /// 获得道具通知
    /// </summary>
    public const string GET_ITEM = "MSG_GET_ITEM";
    public const string GET_MARK = "MSG_GET_MARK";
    /// <summary>
    /// Posted by ECScrapEvent with the scrap flag name as payload.
    /// </summary>
    public const string GET_SCRAP = "MSG_GET_SCRAP";
    public const string DEMOUNT_ITEM = "MSG_DEMOUNT_ITEM";
    /// <summary>
    /// 获得金钱
    /// </summary>
    public const string GET_COIN = "MSG_GET_COIN";
    public const string UPDATE_COIN = "MSG_UPDATE_COIN";
    public const string SUBLAYER_OPEN = "MSG_SUBLAYER_OPEN";
    public const string SUBLAYER_CLOSE = "MSG_SUBLAYER_CLOSE";
    public const string GOTO_SCENE = "MSG_GOTO_SCENE";
    public const string GOTO_DETAIL = "MSG_GOTO_DETAIL";
    public const string SMART_ITEM_GOTO_DETAIL = "MSG_SMART_ITEM_GOTO_DETAIL";
    /// <summary>
    /// Flag更新通知
    /// </summary>
    public const string FLAG_UPDATED = "MSG_FLAG_UPDATED";
    /// <summary>
    /// Observed by ECSilverlightEvent, which reads the flashlight state itself rather than the
    /// payload.
    /// </summary>
    public const string FLASHLIGHT_UPDATED = "MSG_FLASHLIGHT_UPDATED";
    public const string ITEM_COMBINE = "MSG_ITEM_COMBINE";
    public const string ITEM_DISMANTLE = "MSG_ITEM_DISMANTLE";
    public const string ITEM_EQUIP = "MSG_ITEM_EQUIP";
    /// <summary>
    /// 道具移除通知
    /// </summary>
    public const string ITEM_REMOVED = "ITEM_REMOVED";
    /// <summary>
    /// 道具增加通知
    /// </summary>
    public const string ITEM_ADDED = "ITEM_ADDED";
    /// <summary>
    /// 道具更新通知
    /// </summary>
    public const string ITEM_UPDATED = "ITEM_UPDATED";
    /// <summary>
    /// 设置更新通知
    /// </summary>
    public const string SETTING_UPDATED = "SETTING_UPDATED";
    /// <summary>
    /// 摄像机视角移动通知通知
    /// </summary>
    public const string SCENE_CAMERA_ROTATING = "SCENE_CAMERA_ROTATING";
    public const string SCENE_CAMERA_ROTATED = "SCENE_CAMERA_ROTATED";
    /// <summary>
    /// 摄像机视角拖动通知
    /// </summary>
    public const string SCENE_CAMERA_MOVED = "SCENE_CAMERA_MOVED";
    /// <summary>
    /// 场景主角点击通知
    /// </summary>
    public const string SCENE_TAPED = "SCENE_TAPED";
    /// <summary>
    /// 关闭详细通知
    /// </summary>
    public const string CLOSE_DETAIL = "CLOSE_DETAIL";
    /// <summary>
    /// 关闭道具袋通知
    /// </summary>
    public const string CLOSE_BAG = "CLOSE_BAG";

    /// <summary>
    /// The class holds no state; its constants are read through the type name.
    /// </summary>
    public MSG(){}
}

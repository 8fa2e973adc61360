using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps each game flag's integer status in a dictionary keyed by flag name. The single instance is
/// created and loaded on first access. Load takes defaults from MasterDatas.Flags and overrides
/// them with persisted values. SetFlagStatus updates memory and Persistence and can post
/// MSG_FLAG_UPDATED. For nonzero statuses it fires triggers from MasterDatas.Triggers, which may
/// set further flags or unlock achievements. It can also save through Commit. Enum overloads pass
/// the enum's name.
/// </summary>
public class FlagManager
{
    #region Static Methods

    /// <summary>
    /// Instance loads only when this is null. GameController.LoadGameData also calls Load again to
    /// rebuild the dictionary from saved values.
    /// </summary>
    public static FlagManager mInstance;
    public static FlagManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new FlagManager();
                mInstance.Load();
            }
            return mInstance;
        }
    }

    #endregion

    public Dictionary<string, FlagData> flags;


    public void SetFlagStatus(ECEventFlags flag, int status)
    {
        SetFlagStatus(flag, status, false);
    }

    public void SetFlagStatus(ECEventFlags flag, int status, bool autoUpdate)
    {
        SetFlagStatus(flag, status, autoUpdate, false);
    }

    public void SetFlagStatus(ECEventFlags flag, int status, bool autoUpdate, bool autoCommit)
    {
        SetFlagStatus(flag.ToString(), status
            , autoUpdate, autoCommit);
    }

    public void SetFlagStatus(string flag, int status)
    {
        SetFlagStatus(flag, status, false);
    }

    public void SetFlagStatus(string flag, int status, bool autoUpdate)
    {
        SetFlagStatus(flag, status, autoUpdate, false);
    }

    public void SetFlagStatus(string flag, int status, bool autoUpdate, bool autoCommit)
    {
        // An unknown name is only logged; the dictionary indexer below then throws
        // KeyNotFoundException.
        if (!flags.ContainsKey(flag))
        {
            Debug.LogError("Not Flag:" + flag);
        }
        flags[flag].Status = status;
        Persistence.SetValue(Persistence.ConvertKey(flag), status);

        if (autoUpdate)
        {
            NotificationCenter.Instance.PostNotification("MSG_FLAG_UPDATED", flag);
        }


        // A zero status returns before the trigger lookup, so resetting a flag never fires
        // triggers.
        if (status == 0)
        {
            if (autoCommit)
            {
                Commit();
            }
            return;
        }

        if (MasterDatas.Triggers.ContainsKey(flag))
        {
            List<TriggerData> trigers = MasterDatas.Triggers[flag];

            for (int i = 0; i < trigers.Count; i++)
            {
                TriggerData trigger = trigers[i];
                // A trigger fires when status masked by trigger.Status equals exactly 1, 2 or 4.
                // Status 2 with mask 6 gives 2 and fires. Status 3 with mask 3 gives 3, matches
                // none and does not fire. At most one value can match, so each trigger fires at
                // most once per call.
                int[] statuss = new int[] { FlagStatus.Start, FlagStatus.Complete, FlagStatus.CompleteHidden };

                for (int j = 0; j < statuss.Length; j++)
                {
                    if ((status & trigger.Status) == statuss[j])
                    {
                        if (trigger.Type == "Flag")
                        {
                            // Chained sets notify but do not commit; they reach storage only
                            // through the outer call's Commit.
                            SetFlagStatus(trigger.TargetFlag, trigger.TargetStatus, true);
                        }
                        else if (trigger.Type == "Achievement")
                        {
                            PlayerServices.Instance.UnlockAchievement(trigger.Parameter);
                        }
                    }
                }
            }
        }

        if (autoCommit)
        {
            Commit();
        }
    }

    public void Commit()
    {
        Persistence.Save();
    }

    /// <summary>
    /// Posts the update notification without changing any status.
    /// </summary>
    public void UpdateFlags(string flag)
    {
        NotificationCenter.Instance.PostNotification("MSG_FLAG_UPDATED", flag);
    }

    public int GetFlagStatus(ECEventFlags flag)
    {
        return GetFlagStatus(flag.ToString());
    }

    public int GetFlagStatus(string flag)
    {
        if (!flags.ContainsKey(flag))
        {
            Debug.LogError("Not Flag:" + flag);
        }
        return flags[flag].Status;
    }

    public void Load()
    {
        flags = new Dictionary<string, FlagData>();

        for (int i = 0; i < MasterDatas.Flags.Count; i++)
        {
            FlagData data = new FlagData();
            data.Flag = MasterDatas.Flags[i].Flag;
            data.Status = MasterDatas.Flags[i].Status;
            // Dictionary.Add throws if MasterDatas.Flags lists the same name twice.
            flags.Add(data.Flag, data);
        }

        foreach (KeyValuePair<string, FlagData> flag in flags)
        {
            // The master default is the fallback when nothing has been saved under the converted
            // key.
            flag.Value.Status = Persistence.GetValue(Persistence.ConvertKey(flag.Key), flag.Value.Status);
        }
    }

}

/*
 * Implements a rolling combination lock. OnCreate builds one PasswordDetailWord wheel per entry in
 * WordPositions. Each touch on a wheel advances its value and slides its sprite strip down by 66
 * units, then Check compares every wheel with Passwords and calls ClearByUser and Unlock once all
 * match. isCompleted blocks further touches after success.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable wrapper so that a list of sprite arrays, one per wheel, can be edited in the
/// inspector.
/// </summary>
[System.Serializable]
public class SpriteList {
	public Sprite[] SpriteData;
}

public class PasswordDetailEventData : ECDetailEventData 
{
    public List<int> Passwords;
    public List<Transform> WordPositions;
    public List<SpriteList> Words;
    public List<PasswordDetailWord> Rocks;
    public PasswordDetailWord PasswordDetailWordPrefab;
    public bool isCompleted;

    public void OnTouchWord(PasswordDetailWord word)
    {
        if (isCompleted)
        {
            return;
        }
        int index = word.Index;
        PasswordDetailWord de = Rocks[index];
        int value = de.Value;
        // Values run from 1 to N, where N is that wheel's sprite count, and after N they wrap to
        // 1, with the strip reset to 0 before it moves. This keeps the strip at -66 times the
        // value: with N = 10, values 1 to 10 sit at -66 to -660.
        if (value == Words[index].SpriteData.Length)
        {
            value = 1;
            de.Sprite.transform.localPosition = Vector3.zero;
            de.Value = 1;
        }
        else
        {
            value++;
            de.Value = value;
        }
        de.Sprite.transform.localPosition = new Vector3(0, de.Sprite.transform.localPosition.y - 66, 0);
        Check();
    }
    public virtual void Check()
    {
        bool passed = true;
        // Rocks.Count drives the loop, so Words and Passwords need at least as many entries as
        // there are wheels.
        for (int i = 0; i < Rocks.Count; i++)
        {
            int value = Rocks[i].Value;
            // Value N is read as 0, because at -66 times N the first sprite of the strip's second
            // copy is in view. The starting value 0 also reads as 0, so each password entry must
            // be in 0 to N-1.
            if (value == Words[i].SpriteData.Length)
            {
                value = 0;
            }
            if (value != Passwords[i])
            {
                passed = false;
                break;
            }
        }
        if (passed)
        {
            // ClearByUser, which is an empty hook in this class, runs before Unlock.
            ClearByUser();
            Unlock(false);
            isCompleted = true;
        }
    }
    protected virtual void ClearByUser()
    {
        
    }
    public override void OnCreate()
    {
        for (int index = 0; index < WordPositions.Count; index++)
        {
            PasswordDetailWord word = GameManager.Instantiate<PasswordDetailWord>(PasswordDetailWordPrefab);
            word.Receiver = this.gameObject;
            word.Index = index;
            word.Format(Words[index]);
            word.Value = 0;
            Rocks.Add(word);
            // If the position has a BoxCollider2D, its size and offset are copied to the wheel's
            // collider and the position's collider is destroyed, so the touch area moves onto the
            // wheel. A wheel without a BoxCollider2D makes this throw a NullReferenceException.
            BoxCollider2D c = WordPositions[index].GetComponent<BoxCollider2D>();
            if (c != null)
            {
                BoxCollider2D cc = word.GetComponent<BoxCollider2D>();
                cc.size = c.size;
                cc.offset = c.offset;
                Destroy(c);
            }
            word.transform.SetParent(WordPositions[index]);
            word.transform.localPosition = Vector3.zero;
        }
        isCompleted = false;
    }

    public override void Unlock(bool byCoin)
    {
        base.Unlock(byCoin);
    }
	
}

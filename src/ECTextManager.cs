/*
 * Component holding an editable list of text keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECTextManager : MonoBehaviour
{
    public List<string> TextKeys;
}

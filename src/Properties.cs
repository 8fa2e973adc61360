/*
 * Static app-wide settings held in mutable public fields, with their defaults set here.
 */
using UnityEngine;

public class Properties
{

    public static int ApplicationID = 0;

    public static bool Release = false;

    public static bool MultiData = false;

    public static bool UnAdvertisment = false;

    public static string BundleID = "jp.example.horror3";
}

/*
 * Holds the text mesh that ScrapDetailPanel fills with a scrap's localized body text.
 */
using UnityEngine;

public class ScrapContent : MonoBehaviour
{
	public tk2dTextMesh Content;
}

/*
 * Shows one scrap in detail. It clears the previous content, adds a darkened background sprite
 * loaded from Resources under "scraps/" when the scrap names one, creates a content row with the
 * scrap's localized body text, and sizes the scroll area to that text before showing the panel.
 */
using UnityEngine;

public class ScrapDetailPanel : Panel
{
	public tk2dUIScrollableArea ScrollableArea;
	public Transform ContentParent;
	public Transform BackgroundParent;
	public ScrapContent ScrapContentPrefab;
	public tk2dTextMesh Title;

	public void Show(ScrapData scrap)
	{
		ContentParent.Clear();
		BackgroundParent.transform.Clear();
		
		if(!string.IsNullOrEmpty(scrap.Background))
		{
			Sprite sprite = Resources.Load<Sprite>("scraps/" + scrap.Background);
			SpriteRenderer spriteRenderer = new GameObject().AddComponent<SpriteRenderer>();
			spriteRenderer.sprite = sprite;
			spriteRenderer.transform.SetParent(BackgroundParent.transform);
			// Vector3.forward puts the background one unit behind its parent on z, and the dark
			// tint keeps the text readable over it.
			spriteRenderer.transform.localPosition = Vector3.forward;
			spriteRenderer.color = new Color(0.2f, 0.2f, 0.2f, 1f);
			spriteRenderer.gameObject.SetLayer(BackgroundParent.gameObject.layer, true);
		}
		
		ScrapContent scrapContent = GameManager.Instantiate<ScrapContent>(this.ScrapContentPrefab);
		scrapContent.transform.SetParent(this.ContentParent);
		scrapContent.transform.localPosition = Vector3.zero;
		scrapContent.Content.text = Localize.Format(scrap.ID + "_CONTENT", new object[0]);
		
		this.Title.text = Localize.Format(scrap.ID + "_TITLE", new object[0]);
		// Scroll length is the estimated rendered height of the body text plus 100 units of
		// margin.
		this.ScrollableArea.ContentLength = scrapContent.Content.GetEstimatedMeshBoundsForString(scrapContent.Content.text).size.y+100f;

		this.Show();
	}

	private void Invalid()
	{
	}
}

/*
 * Builds the scrap list from MasterDatas.Scraps each time the panel shows, one ScrapItem per entry
 * at 100-unit spacing, and opens the detail panel for a tapped item. One specific scrap also gets
 * a mark sprite and a current/total mark counter placed next to its title.
 */
using UnityEngine;

public class ScrapPanel : Panel
{
	public Transform ItemParent;
	public ScrapItem ScrapItemPrefab;
	public Sprite LoveMark;
	public ScrapDetailPanel Detail;
	public tk2dUIScrollableArea ScrollableArea;

	protected override void OnEscape()
	{
		// Escape closes this panel only while the detail view is hidden.
		if (!Detail.gameObject.activeInHierarchy)
		{
			base.OnEscape();
		}
	}

	protected override void OnPanelShowing()
	{
		base.OnPanelShowing();
		this.ItemParent.Clear();
		int num = 0;

		foreach (ScrapData data in MasterDatas.Scraps)
		{
			ScrapItem scrapItem = GameManager.Instantiate<ScrapItem>(ScrapItemPrefab);
			scrapItem.transform.parent = this.ItemParent;
			
			// Only this scrap ID gets the extra mark and counter; they are children of the item,
			// so clearing ItemParent removes them too.
			if(data.ID == "LK_SCRAP_AIAIKASA")
			{
				var loveMark = new GameObject().AddComponent<SpriteRenderer>();
				loveMark.name = "lovemark";
				loveMark.sprite = LoveMark;
				loveMark.transform.SetParent(scrapItem.transform);
				loveMark.transform.localPosition = new Vector3(130f, 0f, -1f);
				loveMark.gameObject.SetLayer(scrapItem.gameObject.layer);
				loveMark.transform.localEulerAngles = new Vector3(0f, 0f, 330f);
				loveMark.transform.localScale = new Vector3(0.45f, 0.45f, 1f);
				
				// Cloned from the item's title so the counter starts with the same text-mesh
				// settings; Commit applies the scale and text changes to the mesh.
				var lovemarkCount = GameManager.Instantiate<tk2dTextMesh>(scrapItem.Title);
				lovemarkCount.name = "lovemarkCount";
				lovemarkCount.anchor = global::UnityEngine.TextAnchor.MiddleCenter;
				lovemarkCount.transform.SetParent(scrapItem.transform);
				lovemarkCount.transform.localPosition = new Vector3(170f, -20f, -1f);
				lovemarkCount.gameObject.SetLayer (scrapItem.gameObject.layer);
				lovemarkCount.scale = new Vector3(0.4f, 0.4f, 1f);
				lovemarkCount.text = PlayerDatas.GetCurrentMarkCount() + "/" + PlayerDatas.GetTotalMarkCount();
				lovemarkCount.Commit();
			}

			scrapItem.Initialize(data);
			scrapItem.transform.localPosition = new Vector3(0f, (float)(num * -100), 0f);
			num++;
		}
		// Row count times the 100-unit row spacing, e.g. 12 scraps give a scroll length of 1200.
		ScrollableArea.ContentLength = num * 100;
	}

	public void ShowNote(ScrapItem item)
	{
		Detail.Show(item.Data);
	}
}

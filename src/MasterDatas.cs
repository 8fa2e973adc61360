/*
 * Holds the master data tables and exposes each table's collection through a static property, so
 * callers can write MasterDatas.Items and the like without fetching the instance. Each getter goes
 * through Singleton<MasterDatas>.Instance on every read. Items, Triggers and Navigations are keyed
 * by string; the others are lists read by index, as Navigation does with Floors.
 */
using UnityEngine;
using System.Collections.Generic;

public class MasterDatas : Singleton<MasterDatas>
{
		public ItemTable itemTable;
		public HintTable hintTable;
		public FlagTable flagTable;
		public MarkTable markTable;
		public TriggerTable triggerTable;
		/// <summary>
		/// floorTable is the only table given an initial instance in this class.
		/// </summary>
		public FloorTable floorTable = new FloorTable ();
		public NavigationTable navigationTable;
		public ScrapTable scrapTable;
		public SaveTable saveTable;

		/// <summary>
		/// A table field that is null when its property is read makes the getter throw a
		/// NullReferenceException.
		/// </summary>
		public static Dictionary<string, ItemData> Items {
				get {
						return Singleton<MasterDatas>.Instance.itemTable.Datas;
				}
		}

		public static List<HintData> Hints {
				get {
						return Singleton<MasterDatas>.Instance.hintTable.ListDatas;
				}
		}

		public static List<FlagData> Flags {
				get {
						return Singleton<MasterDatas>.Instance.flagTable.Datas;
				}
		}

		public static List<MarkData> Marks {
				get {
						return Singleton<MasterDatas>.Instance.markTable.Datas;
				}
		}

		public static Dictionary<string, List<TriggerData>> Triggers {
				get {
						return Singleton<MasterDatas>.Instance.triggerTable.Datas;
				}
		}

		public static List<FloorData> Floors {
				get {
						return Singleton<MasterDatas>.Instance.floorTable.Datas;
				}
		}

		public static Dictionary<string, List<NavigationData>> Navigations {
				get {
						return Singleton<MasterDatas>.Instance.navigationTable.Datas;
				}
		}

		public static List<ScrapData> Scraps {
				get {
						return Singleton<MasterDatas>.Instance.scrapTable.Datas;
				}
		}

		public static List<SaveData> Saves {
				get {
						return Singleton<MasterDatas>.Instance.saveTable.Datas;
				}
		}
}

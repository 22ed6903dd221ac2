/*
 * Picks a random creature record from storage, skipping ids listed in hideMons and ids in the
 * caller's excluded set; settings live in one lazily created instance reached through Get.
 */
using System.Collections.Generic;
using engine;
using engine.data;
using UnityEngine;

public sealed class CustomContentController
{
		public bool useCustomCube = false;
		public bool hideCap = false;
		public List<int> hideMons = new List<int>();
		
		private static CustomContentController _instance = null;
		public static CustomContentController Get => _instance ?? (_instance = new CustomContentController());

		public bool IsHideMon(int id)
		{
				return hideMons.Contains(id);
		}

		public PixelMonData GetRandomValidMon(HashSet<int> invalidMons)
		{
				List<PixelMonData> monsList = PixelMonStorageData.Get.GetValues();
				List<PixelMonData> validMons = new List<PixelMonData>();
				foreach (var mon in monsList)
						if (!IsHideMon(mon.id) && !invalidMons.Contains(mon.id))
								validMons.Add(mon);

				if (validMons.Count <= 0) return null;
				// The int overload of Random.Range excludes its upper bound, so with 3 valid
				// records rnd is 0, 1 or 2.
				var rnd = Random.Range(0, validMons.Count);
				var monData = validMons[rnd];
				return monData;
		}
}

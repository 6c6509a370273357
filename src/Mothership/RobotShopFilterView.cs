/*
 * Drives a popup list used as a shop filter. Each Init method fills the list with the options for
 * one kind of filter, selects the first entry and stores one callback. When the list's onChange
 * fires, OnChange turns the selected text into its index and reports that index, which GetValue
 * then returns. The index is the item's position in the list, so callers must map it back using
 * the same ordering the Init method used.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

namespace Mothership
{
	public sealed class RobotShopFilterView : MonoBehaviour
	{
		//--------------------------------------------------------------------------------------------------------
		public static readonly CultureInfo COST_CULTURE_INFO = CultureInfo.InvariantCulture;

		/// <summary>
		/// Index last reported to the callback. It starts at 0, which matches the first item each
		/// Init method selects.
		/// </summary>
		uint lastValue;

		UIPopupList	list;
		Action<uint>	callback;

		//--------------------------------------------------------------------------------------------------------
		void Awake()
		{
			list = GetComponent<UIPopupList>();

			if(list != null)
			{
				// Without a UIPopupList on this object, no handler is registered.
				EventDelegate.Add(list.onChange, OnChange);
			}
		}

		//--------------------------------------------------------------------------------------------------------
		internal void InitSortModeOptions(Action<uint> aCallback)
		{
			callback = aCallback;

			list.items.Clear();

			// Items follow the order Enum.GetValues returns, so the reported index is a list
			// position, not the enum's numeric value.
			foreach(ItemSortMode mode in System.Enum.GetValues(typeof(ItemSortMode)))
			{
				if(mode == ItemSortMode.ADDED)
				{
					list.items.Add(ScriptLocalization.GARAGE_SHEET_COMMUNITY_SORT_NEWEST);
				}
				else
				{
					list.items.Add(mode.ToString());
				}
			}
			list.value = list.items[0];
		}

		//--------------------------------------------------------------------------------------------------------
		internal void InitMovementTypeOptions(Action<uint> aCallback)
		{
			callback = aCallback;

			list.items.Clear();

			// With the 'all types' entry at index 0, each MovementType lands one place after its
			// enum position.
			list.items.Add(ScriptLocalization.GARAGE_SHEET_COMMUNITY_ALL_TYPES);

			foreach(MovementType type in System.Enum.GetValues(typeof(MovementType)))
			{
				if(type == MovementType.WHEEL)
				{
					list.items.Add(ScriptLocalization.GARAGE_SHEET_COMMUNITY_SORT_WHEELED);
				}
				else
				{
					list.items.Add(type.ToString());
				}
			}
			list.value = list.items[0];
		}

		//--------------------------------------------------------------------------------------------------------
		internal void InitWeaponTypeOptions(Action<uint> aCallback)
		{
			callback = aCallback;

			list.items.Clear();

			list.items.Add(ScriptLocalization.GARAGE_SHEET_COMMUNITY_ALL_TYPES);

			foreach(WeaponType type in System.Enum.GetValues(typeof(WeaponType)))
			{
				list.items.Add(type.ToString());
			}
			list.value = list.items[0];
		}
		//--------------------------------------------------------------------------------------------------------
		internal void InitCostOptions(List<ShopItemData> aGCShopCategories, Action<uint> aCallback)
		{
			callback = aCallback;

			list.items.Clear();
			list.items.Add(ScriptLocalization.ALL);
			string prefix = ScriptLocalization.LEVEL_LOWER;
			// Each category except the last yields a 'lower < upper' range whose lower bound is
			// the previous category's cost, and the last becomes the expensive entry. Costs 500,
			// 2500, 1200000 and a fourth give All, 'LEVEL_LOWER text < 500', '500 < 2.5K', '2.5K <
			// 1.2M' and the expensive label. An empty list leaves only All.
			for(int i = 0; i < aGCShopCategories.Count; i++)
			{
				ShopItemData category = aGCShopCategories[i];
				if(i == aGCShopCategories.Count - 1)
				{
					list.items.Add(ScriptLocalization.GARAGE_EXPENSIVE);
				}
				else
				{
					// Format cost to X.XK for thousands, and X.XM for millions
					string costStr;
					if(category.cost >= 1000000)
					{
						// The '0.#' format keeps at most one decimal and drops it when it is zero,
						// so 2000000 gives '2M'.
						costStr = (category.cost/1000000.0).ToString("0.#", COST_CULTURE_INFO);
						costStr += "M";
					}
					else if(category.cost >= 1000)
					{
						costStr = (category.cost/1000.0).ToString("0.#", COST_CULTURE_INFO);
						costStr += "K";
					}
					else
					{
						costStr = category.cost.ToString();
					}

					list.items.Add(prefix + " < " + costStr);
					prefix = costStr;
				}
			}
			list.value = list.items[0];
		}

		//--------------------------------------------------------------------------------------------------------
		internal void InitTextSearchFieldOptions(Action<uint> aCallback)
		{
			callback = aCallback;

			list.items.Clear();

			foreach(TextSearchField searchField in System.Enum.GetValues(typeof(TextSearchField)))
			{
				list.items.Add(searchField.ToString());
			}
			list.value = list.items[0];
		}

		//--------------------------------------------------------------------------------------------------------
		internal void InitTextSearchModeOptions(Action<uint> aCallback)
		{
			callback = aCallback;

			if(list != null)
			{
				list.items.Clear();

				foreach(TextSearchMode searchField in System.Enum.GetValues(typeof(TextSearchMode)))
				{
					list.items.Add(searchField.ToString());
				}
				list.value = list.items[0];
			}
		}
		
		//--------------------------------------------------------------------------------------------------------
		public void OnChange()
		{
			uint newValue = (uint)list.items.IndexOf(list.value);
			// Reselecting the current index makes no callback, and when no callback is set,
			// lastValue stays unchanged.
			if(newValue != lastValue && callback != null)
			{
				lastValue = newValue;
				callback(newValue);
			}
		}

		//--------------------------------------------------------------------------------------------------------
		public uint GetValue()
		{
			return lastValue;
		}

		//--------------------------------------------------------------------------------------------------------
		public void Reset()
		{
			lastValue = 0;
			// lastValue is cleared first so that, if the list raises onChange for the first item,
			// OnChange sees no change and makes no callback.
			list.value = list.items[0];
		}
	}
}

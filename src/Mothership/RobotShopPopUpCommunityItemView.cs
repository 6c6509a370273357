/*
 * Fills a community robot popup from a ShopItemModel: name, description, CPU, costs, creator,
 * ratings and a locked panel, then requests the thumbnail. Bind records the bound item as a marker
 * before the asynchronous thumbnail load. SetThumbnailOnImage applies a texture only if that item
 * is still the one bound, so a slow load for an earlier item cannot replace the current picture.
 */
using UnityEngine;
using Svelto.Tasks;
using Svelto.Tasks.ExtraTasks;
using Svelto.IoC;

namespace Mothership
{
	public sealed class RobotShopPopUpCommunityItemView : MonoBehaviour
	{
		public UILabel title;
		public UILabel description;
		public UILabel cpu;
		public UILabel rpCost;
		public UILabel gcCost;
		public UILabel creator;
		public RobotShopRating styleRating;
		public RobotShopRating combatRating;
		public GameObject lockedRoot;
		public UILabel levelRequired;
		public UITexture thumbnail;

		private object _thumbnailCurrent; // Marker object for currently loaded thumbnail
		private ThumbnailLoader _thumbnailService;
		private ItemUnlockChecker _unlockRules;

		//--------------------------------------------------------------------------------------------------------
		[Inject]
		internal ThumbnailLoader ThumbnailService
		{
			private get { return _thumbnailService; }
			set { _thumbnailService = value; }
		}

		[Inject]
		internal ItemUnlockChecker UnlockRules
		{
			private get { return _unlockRules; }
			set { _unlockRules = value; }
		}

		//--------------------------------------------------------------------------------------------------------
		internal void Bind(ShopItemModel aData)
		{
			_thumbnailCurrent	= aData;
			title.text		= aData.info.name;
			description.text	= aData.info.description;
			cpu.text			= PlayerRootLocator.FormatIntToCpu(aData.cpu);

			// An RP price is shown only for items with no GC cost that are not reserved for
			// admins, unless the player is an admin. Every other item shows the not-available
			// text.
			if(aData.info.gcCost == 0u && (!aData.info.freeForAdminOnly || UnlockRules.isAdmin))
			{
				if(!aData.info.rpDisabled)
				{
					int cost = aData.info.discount.GetDiscountedRpCost(aData.info.rpCost, aData.info.saleTime);
					rpCost.text = cost.ToString(RobotShopModelView.COST_NUMBER_FORMAT, RobotShopModelView.COST_CULTURE_INFO);
				}
				else
				{
					rpCost.text = Localization.Get(ScriptLocalization.GARAGE_SHEET_PLAYER_BUILD_NOT_AVAILABLE);
				}
			}
			else
			{
				rpCost.text = Localization.Get(ScriptLocalization.GARAGE_SHEET_PLAYER_BUILD_NOT_AVAILABLE);
			}
			// The GC price is shown in every case, computed from the full cost, the current cost
			// and the sale time.
			gcCost.text			= aData.info.discount.GetDiscountedGcCost(aData.info.gcFullCost, aData.info.gcCost, aData.info.saleTime).ToString(RobotShopModelView.COST_NUMBER_FORMAT, RobotShopModelView.COST_CULTURE_INFO);

			creator.text		= aData.info.creator;
			styleRating.Set(aData.info.aestheticRating);
			combatRating.Set(aData.info.combatRating);

			// A zero-GC item the player cannot buy shows its required level. Otherwise, a zero-GC
			// admin-only item shows the admin notice to non-admins. Any other item hides the
			// locked panel.
			if(!aData.isBuyable && aData.info.gcCost == 0)
			{
				lockedRoot.SetActive(true);
				levelRequired.text = string.Format(Localization.Get(ScriptLocalization.GARAGE_SHEET_COMMUNITY_POPUP_LEVEL), aData.info.levelRequired);
			}
			else if(aData.info.gcCost == 0 && aData.info.freeForAdminOnly && !UnlockRules.isAdmin)
			{
				lockedRoot.SetActive(true);
				levelRequired.text = Localization.Get(ScriptLocalization.GARAGE_SHEET_COMMUNITY_POPUP_ADMIN);
			}
			else
			{
				lockedRoot.SetActive(false);
			}
			ThumbnailService.LoadThumbnail(aData.info.thumbnailLink, (aThumb) => { SetThumbnailOnImage(aData, aThumb); }, Mothership.Garage.Thumbnail.ThumbnailType.Shop);
		}

		//--------------------------------------------------------------------------------------------------------
		void SetThumbnailOnImage(object aMarker, Texture2D aThumbnail)
		{
			// Reference comparison: only a callback for the currently bound model sets the
			// texture.
			if(aMarker == _thumbnailCurrent)
			{
				thumbnail.mainTexture = aThumbnail;
			}
		}
	}
}

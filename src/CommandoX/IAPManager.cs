using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace CommandoX
{
	/// <summary>
	/// In-app purchases: the premium mode and one product per salary bonus, bought through the
	/// store service. It initialises the store when it wakes and then raises event_OnInitialize.
	/// </summary>
	[AddComponentMenu("CommandoX/General/IAP Manager")]
	public class IAPManager : DortaTix.Singleton<IAPManager>
	{
		public static string premiumModeProductId = "premium_mode";
		/// <summary>
		/// Index i is the product of salary bonus i in the store panel data; filled when this wakes.
		/// </summary>
		public static string[] salaryBonusProductId = new string[0];

		public UnityEvent event_OnInitialize = new UnityEvent();

		protected override void Awake()
		{
			base.Awake();
			// A later duplicate is being destroyed; the kept instance already owns the store.
			if (Instance != this)
				return;

			int salaryBonusCount = SavegameManager.Instance.userData.storePanelData.salaryBonus.Length;

			salaryBonusProductId = new string[salaryBonusCount];
			string[] productIds = new string[salaryBonusCount + 1];
			productIds[0] = premiumModeProductId;
			for (int i = 0; i < salaryBonusCount; i++)
			{
				salaryBonusProductId[i] = "salary_bonus_" + (i + 1);
				productIds[i + 1] = salaryBonusProductId[i];
			}

			PurchaseStore.Initialize(productIds, OnStoreInitialized);
		}

		private void OnStoreInitialized()
		{
			event_OnInitialize.Invoke();
		}

		public ProductMetadata GetPremiumModeMetaData()
		{
			return PurchaseStore.GetMetadata(premiumModeProductId);
		}

		/// <summary>
		/// One entry per salary bonus, in the same order.
		/// </summary>
		public ProductMetadata[] GetSalaryBonusProductsMetaData()
		{
			ProductMetadata[] metadata = new ProductMetadata[salaryBonusProductId.Length];
			for (int i = 0; i < salaryBonusProductId.Length; i++)
			{
				metadata[i] = PurchaseStore.GetMetadata(salaryBonusProductId[i]);
			}
			return metadata;
		}

		/// <summary>
		/// The callback gets whether the purchase was paid, and the product id.
		/// </summary>
		public void BuyPremiumMode(Action<bool, string> callback)
		{
			PurchaseStore.Purchase(premiumModeProductId, callback);
		}

		public void BuySalaryBonus(int salaryBonusId, Action<bool, string> callback)
		{
			PurchaseStore.Purchase(salaryBonusProductId[salaryBonusId], callback);
		}
	}
}

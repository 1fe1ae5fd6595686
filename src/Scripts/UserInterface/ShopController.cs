using Bloodstone.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UserInterface
{
    public class ShopController : MonoBehaviour
    {
        private Text _walletBalance;

        private void Awake()
        {
            // Looks for Wallet directly under this panel; RefreshWallet looks under Content when it
            // is not there.
            _walletBalance = transform.Find("Wallet")?.Find("WalletBallance").GetComponent<Text>();
        }
        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
        }

        void OnEnable()
        {
            RefreshWallet();
        }

        public void RefreshWallet()
        {
            // Falls back to the path under Content when Awake found nothing.
            if(!_walletBalance)
            {
                _walletBalance = transform.Find("Content").Find("Wallet").Find("WalletBallance").GetComponent<Text>();
            }

            // Refreshed on enable, and by RefreshShop after a purchase made while the panel is
            // open.
            _walletBalance.text = $"{SettingsManager.Instance.Wallet.PlayerScore}";
        }

        /// <summary>
        /// Refreshes every item under the panel and the wallet balance.
        /// </summary>
        public void RefreshShop()
        {
            foreach (var item in GetComponentsInChildren<ShopItem>())
                item.RefreshItem();

            RefreshWallet();
        }
    }
}

using Bloodstone.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UserInterface
{
    public class ShopPanelController : MonoBehaviour
    {
        private Text _walletBalance;

        private void Awake()
        {
            // Looks for Wallet directly under this panel.
            _walletBalance = transform.Find("Wallet").Find("WalletBallance").GetComponent<Text>();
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

            // Only refreshed on enable, so call RefreshWallet after a purchase made while the
            // panel is open.
            _walletBalance.text = $"{SettingsManager.Instance.Wallet.PlayerScore}";
        }
    }
}

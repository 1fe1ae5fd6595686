/*
 * Shop button for one ball style: it shows the style as locked with its cost, owned, or currently
 * selected, and applies the style to SettingsManager when clicked. SelectBall asks the wallet to
 * unlock the item. Only on success does it store the colours, prefab id and current ball, then
 * have ShopController refresh the items.
 */
using Bloodstone.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UserInterface
{
    public class ShopItem : MonoBehaviour
    {
        public Color BallColor;
        public Color ParticleColor;
        public BallPrefab BallPrefab;

        /// <summary>
        /// Color32 channels are scaled by 255, so LockedColor is about 0.59 grey at 0.5 alpha.
        /// </summary>
        public Color LockedColor = new Color32(150, 150, 150, 128);
        public Color UnlockedColor = new Color32(210, 210, 210, 200);
        public Color ActiveColor = Color.white;

        public int ScoreToUnlock;
        public int ItemId;

        private ShopController _shop;
        private SettingsManager _settings;
        private Button _button;

        private Text _costText;
        private Image _ownImage;

        private void Awake()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(() => { SelectBall(); });

            _costText = GetComponentInChildren<Text>();

            _settings = Singleton<SettingsManager>.Instance;
            _shop = GetComponentInParent<ShopController>();

            // Expects a child named OwnIcon with an Image, which is shown for owned items in place
            // of the cost text.
            _ownImage = transform.Find("OwnIcon").GetComponent<Image>();

            RefreshItem();
        }

        public void SelectBall()
        {
            if (_settings.Wallet.UnlockItem(ItemId, ScoreToUnlock))
            {
                _settings.BallColor = BallColor;
                _settings.BallPrefab = BallPrefab;
                _settings.ParticleColor = ParticleColor;
                _settings.CurrentBall = ItemId;


                _shop.RefreshShop();
            }
        }
        
        public void RefreshItem()
        {
            if (_settings.Wallet.IsItemUnlocked(ItemId))
            {
                // Button.colors is a struct, so it is copied, changed and assigned back for the
                // change to take effect.
                var colors = _button.colors;
                if (_settings.CurrentBall == ItemId)
                    colors.normalColor = ActiveColor;
                else
                    colors.normalColor = UnlockedColor;
                _button.colors = colors;

                // Owned Item Icon
                _ownImage.gameObject.SetActive(true);
                _costText.gameObject.SetActive(false);
            }
            else
            {
                var colors = _button.colors;
                colors.normalColor = LockedColor;
                _button.colors = colors;

                _costText.text = $"Cost: {ScoreToUnlock}";
                _costText.gameObject.SetActive(true);
                _ownImage.gameObject.SetActive(false);
            }
        }

    }
}

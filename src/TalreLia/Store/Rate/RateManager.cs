/*
 * Decides when to show the rating dialog and handles the player's answer, keeping a RateData
 * record in PlayerPrefs as JSON. Init must run first to load that record. ShowRateDialog then
 * counts chances and shows a single persistent dialog instance. A score from the dialog either
 * opens a feedback mail or asks for a store review, and each answer is stored with a timestamp
 * that gates later prompts.
 */
using System;
using UnityEngine;
using TalreLia.Store.Purchase;

namespace TalreLia.Store.Rate {
    /// <summary>
    /// 評価ダイアログを表示するかとその動作を管理する
    /// </summary>
    public class RateManager : SettingsObject<RateManager>, IInitializable {
        /// <summary>
        /// Stored timestamps use this digit-only format at one-second precision, and parsing and
        /// formatting must agree on it.
        /// </summary>
        const string DateTimeFormat = "yyyyMMddHHmmss";

        [SerializeField] private GameObject rateDialogPrefab = null;
        [NonSerialized] private RateDialog dialog = null;

        [Space, SerializeField] string titleLabelText = "お知らせ";
        [SerializeField] UnityTimeSpan intervalOnPostponed = new UnityTimeSpan(24, 0, 0);
        [SerializeField] UnityTimeSpan intervalOnRefused = new UnityTimeSpan(24 * 7, 0, 0);


        /// <summary>
        /// While this stays 0, IsValid is false and ShowRateDialog never shows anything.
        /// </summary>
        [Header("リリース後に必ず変更する"), SerializeField] int appStoreId = 0;

        [SerializeField] string rateLabelText = "はい";
        [SerializeField] string refuseLabelText = "評価しない";
        [SerializeField] string postponeLabelText = "あとで評価";

        string emailAdress = DefaultEmailAdress;

        private const string DefaultEmailAdress = "hc-feedback+{0}@mail.example";
        private const int DefaultAppStoreId = 0;

        [NonSerialized] private RateData data = null;

        public void Init() {
            this.LoadData();
        }

        /// <summary>
        /// Reads the loaded record, so it throws if Init has not run.
        /// </summary>
        public int CountToShow {
            get {
                return this.data.CountToShow;
            }
        }

        public int RateScore {
            get {
                return this.data.RateScore;
            }
        }


        public bool ShowRateDialog() {

            if (this.IsValid() == false) return false;

            switch (this.data.State) {
                case RateState.Unrated: {
                        // Each call counts one chance to show. Equality, not at-least, so an
                        // unrated player sees the prompt only at the third chance.
                        this.data.CountToShow += 1;
                        this.SaveData();
                        if (this.data.CountToShow == 3) {
                            this.GetDialog().Show(this.titleLabelText);
                            return true;
                        }
                    }
                    break;
                case RateState.Refusal: {
                        // Refusal (set by Postpone) shows again once intervalOnPostponed has passed
                        // since the last state change.
                        if (this.data.IsAfterFromRateAction(this.intervalOnPostponed)) {
                            this.GetDialog().Show(this.titleLabelText);
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Creates the dialog from the prefab on first use and keeps it across scene loads. Unity's
        /// null check also recreates it if the object was destroyed.
        /// </summary>
        private RateDialog GetDialog() {
            if (this.dialog == null) {
                this.dialog = UnityEngine.Object.Instantiate(this.rateDialogPrefab).GetComponent<RateDialog>();
                UnityEngine.Object.DontDestroyOnLoad(this.dialog.gameObject);
            }
            return this.dialog;
        }

        public void OpenReviewPage() {
            const string UrlFormat = "itms-apps://itunes.apple.com/jp/app/id{0}?action=write-review";
            // Fills the App Store id into the review URL and hands that URL to the OS.
            Application.OpenURL(string.Format(UrlFormat, this.appStoreId));
        }

        public void OpenMailer(string subject, string body) {
            subject = UnityEngine.Networking.UnityWebRequest.EscapeURL(subject);
            body = UnityEngine.Networking.UnityWebRequest.EscapeURL(body);

            // EscapeURL encodes spaces as '+', which mail clients would show literally in the
            // subject and body. Replacing them with %20 gives real spaces. Any literal '+' was
            // already encoded as %2B, so it is unaffected.
            subject = subject.Replace("+", "%20");
            body = body.Replace("+", "%20");
            // The package id from PurchaseManager fills the {0} placeholder of the address format.
            string packageId = SettingsObject<PurchaseManager>.Instance.PackageId;
            string adress = string.Format(this.emailAdress, packageId);

            Application.OpenURL($"mailto:{adress}?subject={subject}&body={body}");
        }

        /// <summary>
        /// Scores 1-3 open a feedback mail carrying OS, device, package id, score and user id, and
        /// 4-5 ask for a store review. Either way the state becomes Rated, and ShowRateDialog has
        /// no case for Rated, so it stops prompting.
        /// </summary>
        public void Rate(int score) {
            if (score < 4) {
                this.OpenMailer(
                    $"{Application.productName}へのご意見",
                    "ご意見を入力してください。\n\n\n" +
                    "Operating System:" + SystemInfo.operatingSystem + "\n" +
                    "device:" + SystemInfo.deviceModel + "\n" +
                    "assetId:" + SettingsObject<PurchaseManager>.Instance.PackageId + "\n" +
                    "score:" + score + "\n" +
                    "id:" + GameContext.Instance.UserData.Id);
            } else {
                this._RequestReview();
            }
            this.SetState(RateState.Rated, score);
        }

        public void Postpone() {
            this.SetState(RateState.Refusal);
        }

        /// <summary>
        /// Every state change also bumps CountToShow and stamps the current local time, which the
        /// Refusal check measures from. Postpone passes no score, so 0 is stored.
        /// </summary>
        private void SetState(RateState state, int score = 0) {
            this.data.State = state;
            this.data.RateScore = score;
            this.data.CountToShow += 1;
            this.data.ChangedStateDateTime = DateTime.Now;
            this.SaveData();
        }

        // レビュー
        private void _RequestReview() {
            // When RequestStoreReview returns false, the store's review page is opened instead.
            if (!UnityEngine.iOS.Device.RequestStoreReview()) this.OpenReviewPage();
        }

        public bool IsValid() {
            return this.appStoreId != DefaultAppStoreId;
        }

        #region LoadSave
        private const string RateDataKey = "RateData";

        private void LoadData() {

            // A missing key, an empty string or a parse error all fall back to a fresh record:
            // Unrated, zero count and an empty timestamp.
            if (!SettingsObject<SaveData>.Instance.Has(RateDataKey)) {
                this.data = new RateData();
                return;
            }
            try {
                var json = PlayerPrefs.GetString(RateDataKey, null);
                if (string.IsNullOrEmpty(json)) {
                    this.data = new RateData();
                    return;
                }
                this.data = JsonUtility.FromJson<RateData>(json);
            } catch (Exception e) {
                this.data = new RateData();
                Debug.LogWarning("LocalNotificationChecker.LoadData(): ERROR:" + e);
            }
        }

        /// <summary>
        /// Called after every change. It returns early if Init never loaded data, and
        /// PlayerPrefs.Save writes to disk at once.
        /// </summary>
        private void SaveData() {
            if (this.data == null) {
                Debug.LogWarning("LocalNotificationChecker.SaveData(): data is null");
                return;
            }
            try {

                var json = JsonUtility.ToJson(this.data);
                PlayerPrefs.SetString(RateDataKey, json);
                PlayerPrefs.Save();
            } catch (Exception e) {
                Debug.LogError("LocalNotificationChecker.SaveData(): ERROR:" + e);
            }
        }

        [ContextMenu("ResetData")]
        public void ResetData() {
            // Only removes the stored key; the in-memory record stays until LoadData runs again.
            PlayerPrefs.DeleteKey(RateDataKey);
        }
        #endregion

        [Serializable]
        private class RateData {
            public RateState State;
            public int RateScore;
            public int CountToShow;


            /// <summary>
            /// JsonUtility does not serialize DateTime, so the time is kept as a string and
            /// converted in the property. An empty string reads as DateTime.MinValue, which makes
            /// any elapsed-time check pass.
            /// </summary>
            [SerializeField] private string changedStateDateTime;
            public DateTime ChangedStateDateTime {
                get {
                    var str = this.changedStateDateTime;
                    if (string.IsNullOrEmpty(str)) return new DateTime();
                    else return DateTime.ParseExact(str, DateTimeFormat, null);
                }
                set {
                    this.changedStateDateTime = value.ToString(DateTimeFormat);
                }
            }


            public bool IsAfterFromRateAction(UnityTimeSpan interval) {
                var now = DateTime.Now;
                TimeSpan diff = now - this.ChangedStateDateTime;
                // True only when strictly more than the interval has passed. Postponing at
                // 10:00:00 with a 24 h interval shows again just after 10:00:00 the next day.
                return interval < diff;
            }
        }

        /// <summary>
        /// Saved as its numeric value in the JSON, so reordering the members would change the
        /// meaning of stored records.
        /// </summary>
        enum RateState {
            Unrated,
            Rated,
            Refusal,
        }
    }
}

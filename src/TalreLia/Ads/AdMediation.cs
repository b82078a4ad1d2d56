/*
 * Defines an abstract base for ad network adapters that covers three ad formats: banner,
 * interstitial and rewarded. Each format has an id, loaded and shown flags, public events, and
 * protected Emit helpers that a subclass calls to raise those events. The virtual lifecycle
 * methods here have empty bodies, so a subclass overrides only the formats it supports and every
 * other call does nothing. The state flags have protected setters, so only subclasses change them.
 * The base class enforces no order among the Init, Load, Show and Hide calls.
 */
using System;
using TalreLia.Attributes;
using UnityEngine;

namespace TalreLia.Ads
{
    /// <summary>
    /// Because the class is abstract, callers always work with a subclass instance, and its
    /// overrides decide what each lifecycle call really does.
    /// </summary>
    public abstract class AdMediation
    {
        /// <summary>
        /// Disable comes from TalreLia.Attributes; what it does is defined there.
        /// </summary>
        [Disable]
        public AdMediationType Type;

        [Disable]
        public RuntimePlatform Platform;

        public string BannerId;

        /// <summary>
        /// Defaults to false and is never set in the base class, so it reports true only if a
        /// subclass assigns it.
        /// </summary>
        public bool IsBannerLoaded { get; protected set; }

        public bool IsBannerShown { get; protected set; }

        public event OnLoadedHandler OnBannerLoaded;

        /// <summary>
        /// The banner, interstitial and rewarded loaded events all share this one delegate type.
        /// </summary>
        public delegate void OnLoadedHandler(string unitId);

        protected void EmitBannerLoadedEvent(string unitId)
        {
            // The null-conditional invoke reads the delegate once, so raising an event with no
            // subscribers does nothing instead of throwing.
            OnBannerLoaded?.Invoke(unitId);
        }

        public event OnClickedHandler OnBannerClicked;

        /// <summary>
        /// The interstitial and rewarded clicked events also use this delegate type.
        /// </summary>
        public delegate void OnClickedHandler(string unitId);

        protected void EmitBannerClickedEvent(string unitId)
        {
            OnBannerClicked?.Invoke(unitId);
        }

        public event OnRevenuePaidHandler OnBannerRevenuePaid;

        /// <summary>
        /// All three formats reuse this revenue delegate, so one handler method can subscribe to
        /// every revenue event.
        /// </summary>
        public delegate void OnRevenuePaidHandler(string unitId, AdRevenue revenue);

        protected void EmitBannerRevenuePaid(string unitId, AdRevenue revenue)
        {
            OnBannerRevenuePaid?.Invoke(unitId, revenue);
        }

        public event OnFailedToLoadHandler OnBannerFailed;

        public delegate void OnFailedToLoadHandler(string unitId, string error);

        protected void EmitBannerFailedEvent(string unitId, string error)
        {
            OnBannerFailed?.Invoke(unitId, error);
        }

        /// <summary>
        /// Empty in the base class, so an adapter that does not override it performs no SDK setup.
        /// </summary>
        public virtual void InitSdk()
        {
        }

        public virtual void InitBanner()
        {
        }

        /// <summary>
        /// The base class ignores the position argument; only an override can use it.
        /// </summary>
        public virtual void LoadBanner(AdPosition position)
        {
        }

        public virtual void ShowBanner()
        {
        }

        public virtual void HideBanner()
        {
        }

        public virtual void DestroyBanner()
        {
        }

        /// <summary>
        /// Defaults to false and is set only by subclasses, since the setter is protected.
        /// </summary>
        public bool ShouldShowHyperCommonBannerBackground { get; protected set; }

        public string InterstitialId;

        /// <summary>
        /// This backing field lets a subclass record the loaded state directly rather than
        /// overriding the property.
        /// </summary>
        protected bool isInterstitialLoaded;

        /// <summary>
        /// Because the getter is virtual, a subclass can replace the field read with its own query.
        /// </summary>
        public virtual bool IsInterstitialLoaded
        {
            get { return isInterstitialLoaded; }
        }

        public bool IsInterstitialShown { get; protected set; }

        public event OnLoadedHandler OnInterstitialLoaded;

        protected void EmitInterstitialLoadedEvent(string unitId)
        {
            OnInterstitialLoaded?.Invoke(unitId);
        }

        public event OnShownHandler OnInterstitialShown;

        public delegate void OnShownHandler(string unitId);

        protected void EmitInterstitialShownEvent(string unitId)
        {
            OnInterstitialShown?.Invoke(unitId);
        }

        public event OnClickedHandler OnInterstitialClicked;

        protected void EmitInterstitialClickedEvent(string unitId)
        {
            OnInterstitialClicked?.Invoke(unitId);
        }

        public event OnHiddenHandler OnInterstitialHidden;

        public delegate void OnHiddenHandler(string unitId);

        protected void EmitInterstitialHiddenEvent(string unitId)
        {
            OnInterstitialHidden?.Invoke(unitId);
        }

        public event OnRevenuePaidHandler OnInterstitialRevenuePaid;


        protected void EmitInterstitialRevenuePaid(string unitId, AdRevenue revenue)
        {
            OnInterstitialRevenuePaid?.Invoke(unitId, revenue);
        }

        public event OnFailedToLoadHandler OnInterstitialFalied;


        protected void EmitInterstitialFailedEvent(string unitId, string error)
        {
            OnInterstitialFalied?.Invoke(unitId, error);
        }

        public event OnFailedToPlayHandler OnInterstitialFailedToPlay;

        /// <summary>
        /// This delegate has the same signature as OnFailedToLoadHandler but is a distinct type, so
        /// play failures and load failures cannot share a delegate instance without conversion.
        /// </summary>
        public delegate void OnFailedToPlayHandler(string unitId, string error);

        protected void EmitInterstitialFailedToPlayEvent(string unitId, string error)
        {
            OnInterstitialFailedToPlay?.Invoke(unitId, error);
        }

        public virtual void InitInterstitial()
        {
        }

        public virtual void LoadInterstitial()
        {
        }

        public virtual void ShowInterstitial()
        {
        }

        /// <summary>
        /// The base class ignores the delay and raises no hidden event.
        /// </summary>
        public virtual void HideInterstitial(float delay)
        {
        }

        public string RewardedVideoId;

        protected bool isRewardedAdLoaded;

        /// <summary>
        /// Follows the same field-plus-virtual-getter pattern as IsInterstitialLoaded.
        /// </summary>
        public virtual bool IsRewardedAdLoaded
        {
            get { return isRewardedAdLoaded; }
        }

        public bool IsRewardedAdShown { get; protected set; }

        public event OnLoadedHandler OnRewardedAdLoaded;

        protected void EmitRewardedAdLoadedEvent(string unitId)
        {
            OnRewardedAdLoaded?.Invoke(unitId);
        }

        public event OnShownHandler OnRewardedAdShown;

        protected void EmitRewardedAdShownEvent(string unitId)
        {
            OnRewardedAdShown?.Invoke(unitId);
        }

        public event OnClickedHandler OnRewardedAdClicked;

        protected void EmitRewardedAdClickedEvent(string unitId)
        {
            OnRewardedAdClicked?.Invoke(unitId);
        }

        public event OnHiddenHandler OnRewardedAdHidden;

        protected void EmitRewardedAdHiddenEvent(string unitId)
        {
            OnRewardedAdHidden?.Invoke(unitId);
        }

        public event OnReceivedRewaredHandler OnRewardedAdReceivedReward;

        /// <summary>
        /// Rewarded ads alone carry an AdReward payload with their event.
        /// </summary>
        public delegate void OnReceivedRewaredHandler(string unitId, AdReward reward);

        protected void EmitRewardedAdReceivedRewardEvent(string unitId, AdReward reward)
        {
            OnRewardedAdReceivedReward?.Invoke(unitId, reward);
        }

        public event OnRevenuePaidHandler OnRewardedAdRevenuePaid;

        protected void EmitRewardedAdRevenuePaid(string unitId, AdRevenue revenue)
        {
            OnRewardedAdRevenuePaid?.Invoke(unitId, revenue);
        }

        public event OnFailedToLoadHandler OnRewardedAdFailed;

        protected void EmitRewardedAdFailedEvent(string unitId, string error)
        {
            OnRewardedAdFailed?.Invoke(unitId, error);
        }

        public event OnFailedToPlayHandler OnRewardedAdFailedToPlay;

        protected void EmitRewardedAdFailedToPlayEvent(string unitId, string error)
        {
            OnRewardedAdFailedToPlay?.Invoke(unitId, error);
        }

        public virtual void InitRewardedAd()
        {
        }

        public virtual void LoadRewardedAd()
        {
        }

        public virtual void ShowRewardedAd()
        {
        }

        /// <summary>
        /// The base class ignores both the delay and the reward and emits nothing, so
        /// OnRewardedAdReceivedReward fires only when an override calls
        /// EmitRewardedAdReceivedRewardEvent.
        /// </summary>
        public virtual void HideRewardedAd(float delay, AdReward reward)
        {
        }

        /// <summary>
        /// This method is non-virtual with an empty body, so subclasses cannot change it and
        /// calling it has no effect.
        /// </summary>
        public void Trim()
        {
        }

        public override string ToString()
        {
            return null;
        }

        /// <summary>
        /// This method is non-virtual and returns null, so a caller gets no instance back.
        /// </summary>
        public AdMediation Clone()
        {
            return null;
        }
    }
}

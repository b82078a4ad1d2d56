using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Firebase;
using Firebase.Extensions;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

namespace TalreLia.RemoteConfig
{
    public class RemoteConfigManager : SettingsObject<RemoteConfigManager>, IInitializable
    {
        // Nested Type for Error and Fetched State Definition
        public enum Error
        {
            None,
            Timeout,
            Canceled,
            Faulted,
            SensitiveRegion,
        }


        private enum FetchStateForABTest
        {
            Idle,
            Fetching,
            Fetched,
            Error,
        }

        private delegate void FetchedEventHandler(Error error);

        public class RemoteConfigMemberInfoPackage
        {
            public FieldInfo[] fieldInfo;
            public PropertyInfo[] propertyInfo;
        }

        [SerializeField]
        private UnityTimeSpan cacheExpiration;

        private static readonly UnityTimeSpan DefaultCacheExpiration = new UnityTimeSpan(12, 0, 0);

        [SerializeField]
        private UnityTimeSpan timeout;

        private static readonly UnityTimeSpan DefaultTimeout = new UnityTimeSpan(60);

        private Dictionary<string, object> defaults;

        private Dictionary<string, RemoteConfigBinding> remoteConfigBindings;

        private Dictionary<Type, RemoteConfigMemberInfoPackage> remoteConfigMemberInfoPerType;

        [SerializeField]
        private bool isABTesting = false;

        public bool IsABTesting => isABTesting;

        [SerializeField]
        private bool usesInGoogleSensitiveRegion = false;

        [SerializeField, Header("Activation of Russia Region")]
        private bool isForcedAsSensitiveResion = false;

        private event FetchedEventHandler onFetchedForABTest;

        [NonSerialized]
        private Error errorOnFetchedForABTest;

        [NonSerialized]
        private FetchStateForABTest fetchStateForABTest;

        /// <summary>
        /// Configs set here stand in for a key that has no valid remote value.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, RemoteConfigJson> configs = new Dictionary<string, RemoteConfigJson>();

        /// <summary>
        /// True once fetched values have been activated in this run.
        /// </summary>
        public bool ConfigIsUpdatedAfterAppRuns { get; private set; }

        public void Init()
        {
            SetDefaults();
            SendDefaults();

#if UNITY_EDITOR
            SetForDebug();
#endif
        }

        private void SetForDebug()
        {
            if (!(FirebaseApp.CheckDependencies() == DependencyStatus.Available))
            {
                FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(delegate(Task<DependencyStatus> task)
                {
                    var result = task.Result;
                });
            }
        }

        public void GetFirebaseToken(Action<bool, string> onGetToken = null)
        {
        }

        public void RegisterRemoteConfigValuesInCurrentScene()
        {
            var activeScene = SceneManager.GetActiveScene();
            RegisterRemoteConfigValuesInScene(activeScene);
            foreach (var binding in remoteConfigBindings.Values)
                binding.RegisterSelfWith(defaults);
            SendDefaults();
            UpdateBindings();
        }

        private void UpdateBindings()
        {
            if (remoteConfigBindings == null)
                return;
            foreach (var binding in remoteConfigBindings.Values)
                binding.UpdateValue();
        }

        /// <summary>
        /// Values go to Firebase as its defaults; prefabs, assets and json stay here.
        /// </summary>
        private void SendDefaults()
        {
            FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(
                defaults.Where(pair => pair.Value is IConvertible).ToDictionary(pair => pair.Key, pair => pair.Value));
        }

        private void RegisterRemoteConfigValuesInScene(Scene scene)
        {
            remoteConfigBindings = new Dictionary<string, RemoteConfigBinding>();
            foreach (var go in scene.GetRootGameObjects())
            {
                var monoBehaviours = go.GetComponentsInChildren<MonoBehaviour>(true);
                foreach (var monoBehaviour in monoBehaviours)
                {
                    var indexGetters = new Dictionary<MemberInfo, Func<object, string[]>>();
                    if (monoBehaviour == null) // 예외처리 ex) script is lost
                        continue;

                    var type = monoBehaviour.GetType();
                    if (remoteConfigMemberInfoPerType.TryGetValue(type, out var remoteConfigMemberInfoPackage)
                        && remoteConfigMemberInfoPackage != null)
                    {
                        var fieldInfo = remoteConfigMemberInfoPackage.fieldInfo;
                        foreach (var field in fieldInfo)
                        {
                            var customAttributes = field.GetCustomAttributes(false);
                            foreach (var attr in customAttributes)
                            {
                                if (attr is PullFromRemoteConfig pullFromRemoteConfig)
                                {
                                    var indexGetter = pullFromRemoteConfig.ToIndexGetter(field.FieldType);
                                    if (indexGetter != null)
                                    {
                                        indexGetters.Add(field, indexGetter);
                                    }
                                }
                            }
                        }

                        var propertyInfo = remoteConfigMemberInfoPackage.propertyInfo;
                        foreach (var property in propertyInfo)
                        {
                            var customAttributes = property.GetCustomAttributes(false);
                            foreach (var attr in customAttributes)
                            {
                                if (attr is PullFromRemoteConfig pullFromRemoteConfig)
                                {
                                    var indexGetter = pullFromRemoteConfig.ToIndexGetter(property.PropertyType);
                                    if (indexGetter != null)
                                    {
                                        indexGetters.Add(property, indexGetter);
                                    }
                                }
                            }
                        }

                        if (indexGetters.Count > 0)
                        {
                            remoteConfigBindings.Add(monoBehaviour.GetInstanceID().ToString(),
                                new RemoteConfigBinding { Target = monoBehaviour, KeyedIndexGetter = indexGetters });
                        }
                    }
                }
            }
        }

        private void SetDefaults()
        {
            defaults = new Dictionary<string, object>();
            remoteConfigMemberInfoPerType = new Dictionary<Type, RemoteConfigMemberInfoPackage>();
            var types = GetType().Assembly.GetTypes();
            foreach (var type in types)
                if (typeof(MonoBehaviour).IsAssignableFrom(type))
                    // 어떤 클래스 형식을 나타내는 형식의 개체가 다른 클래스 형식의 인스턴스에서 할당할 수 있는지를 확인합니다.
                {
                    // Property들이나 Fields들 리스트
                    var fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static |
                                                BindingFlags.Instance);
                    var properties = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static |
                                                        BindingFlags.Instance);

                    remoteConfigMemberInfoPerType.Add(type,
                        new RemoteConfigMemberInfoPackage { fieldInfo = fields, propertyInfo = properties });

                    // A name met again (a member inherited by a subclass, or another type's member of the
                    // same name) keeps its first default.
                    foreach (var fieldInfo in fields)
                    {
                        // 필드에부가된 사용자 지정특성을 검색합니다.
                        var customAttributes = fieldInfo.GetCustomAttributes(false);
                        foreach (var attr in customAttributes)
                            if (attr is DefaultValueForRemoteConfig defaultValue)
                            {
                                if (fieldInfo.FieldType == typeof(bool))
                                    defaults.TryAdd(fieldInfo.Name, (bool)defaultValue.Value);
                                else if (fieldInfo.FieldType == typeof(int))
                                    defaults.TryAdd(fieldInfo.Name, Convert.ToInt32(defaultValue.Value));
                                else if (fieldInfo.FieldType == typeof(long))
                                    defaults.TryAdd(fieldInfo.Name, Convert.ToInt64(defaultValue.Value));
                                else if (fieldInfo.FieldType == typeof(double))
                                    defaults.TryAdd(fieldInfo.Name, Convert.ToDouble(defaultValue.Value));
                                else if (fieldInfo.FieldType == typeof(float))
                                    defaults.TryAdd(fieldInfo.Name, Convert.ToSingle(defaultValue.Value));
                                else if (fieldInfo.FieldType == typeof(string))
                                    defaults.TryAdd(fieldInfo.Name, defaultValue.Value);
                                else if (defaultValue.Value is GameObject prefab)
                                {
                                    var component = prefab.GetComponent(fieldInfo.FieldType);
                                    if (component != null)
                                        defaults.TryAdd(component.GetType().FullName + "$" + prefab.name, component);
                                }
                                else if (defaultValue.Value is ScriptableObject so)
                                {
                                    defaults.TryAdd(so.GetType().FullName + "$" + so.name, so);
                                }
                                else if (defaultValue.Value is RemoteConfigJson json)
                                {
                                    defaults.TryAdd(json.GetType().FullName + "$" + json.name, json);
                                }
                            }
                    }

                    foreach (var propertyInfo in properties)
                    {
                        var customAttributes = propertyInfo.GetCustomAttributes(false);
                        foreach (var attr in customAttributes)
                            if (attr is DefaultValueForRemoteConfig defaultValue)
                            {
                                if (propertyInfo.PropertyType == typeof(bool))
                                    defaults.TryAdd(propertyInfo.Name, (bool)defaultValue.Value);
                                else if (propertyInfo.PropertyType == typeof(int))
                                    defaults.TryAdd(propertyInfo.Name, Convert.ToInt32(defaultValue.Value));
                                else if (propertyInfo.PropertyType == typeof(long))
                                    defaults.TryAdd(propertyInfo.Name, Convert.ToInt64(defaultValue.Value));
                                else if (propertyInfo.PropertyType == typeof(double))
                                    defaults.TryAdd(propertyInfo.Name, Convert.ToDouble(defaultValue.Value));
                                else if (propertyInfo.PropertyType == typeof(float))
                                    defaults.TryAdd(propertyInfo.Name, Convert.ToSingle(defaultValue.Value));
                                else if (propertyInfo.PropertyType == typeof(string))
                                    defaults.TryAdd(propertyInfo.Name, defaultValue.Value);
                            }
                    }
                }
        }

        private TimeSpan GetCacheExpiration()
        {
            if (cacheExpiration.isZero)
            {
                if (!DefaultCacheExpiration.isZero)
                    return DefaultCacheExpiration;
                return TimeSpan.Zero;
            }

            return cacheExpiration;
        }

        public void FetchAsync(Action<Error> fetched = null)
        {
            FetchAsync(GetCacheExpiration(), fetched);
        }

        public void FetchAsync(TimeSpan cacheExpiration, Action<Error> fetched = null)
        {
            Fetch(cacheExpiration, fetched, timeout);
        }

        public void FetchAsync(TimeSpan cacheExpiration, TimeSpan timeout, Action<Error> fetched = null)
        {
            Fetch(cacheExpiration, fetched, timeout);
        }

        public void FetchAsyncAndActivateFetched(Action<bool> activated = null)
        {
            FetchAsyncAndActivateFetched(GetCacheExpiration(), activated);
        }

        public void FetchAsyncAndActivateFetched(TimeSpan cacheExpiration, Action<bool> activated)
        {
            FetchAsyncAndActivateFetched(cacheExpiration, timeout, activated);
        }

        public void FetchAsyncAndActivateFetched(TimeSpan cacheExpiration, TimeSpan timeout, Action<bool> activated)
        {
            FetchAsync(cacheExpiration, timeout, delegate(Error result)
            {
                if (result == Error.None)
                    ActivateFetched(activated);
                else if (activated != null)
                    activated.Invoke(false);
            });
        }

        private void Fetch(TimeSpan cacheExpiration, Action<Error> fetched, TimeSpan timeout)
        {
            FirebaseRemoteConfig.DefaultInstance.FetchAsync(cacheExpiration).ContinueWithOnMainThread(task =>
                fetched?.Invoke(task.IsCanceled ? Error.Canceled : task.IsFaulted ? Error.Faulted : Error.None));
        }

        public void ActivateFetched(Action<bool> activated = null)
        {
            FirebaseRemoteConfig.DefaultInstance.ActivateAsync().ContinueWithOnMainThread(task =>
            {
                var updated = task.IsCompletedSuccessfully && task.Result;
                if (updated)
                {
                    ConfigIsUpdatedAfterAppRuns = true;
                    UpdateBindings();
                }

                activated?.Invoke(updated);
            });
        }

        public void FetchAsyncAndActivateForABTest(bool forced = false)
        {
            FetchAsyncAndActivateForABTest(new TimeSpan(0L), forced);
        }

        public void FetchAsyncAndActivateForABTest(TimeSpan cacheExpiration, bool forced = false)
        {
            if (IsABTesting)
            {
                if (forced || fetchStateForABTest == FetchStateForABTest.Idle)
                {
                    errorOnFetchedForABTest = Error.None;
                    fetchStateForABTest = FetchStateForABTest.Fetching;
                    FetchAsyncAndActivateFetched(cacheExpiration, delegate(bool result)
                    {
                        errorOnFetchedForABTest = result ? Error.None : Error.Faulted;
                        if (!result && (string.IsNullOrEmpty(Application.networkReachability.ToString()) ? NetworkReachability.NotReachable : Application.networkReachability) != NetworkReachability.NotReachable)
                            errorOnFetchedForABTest = Error.SensitiveRegion;
                        fetchStateForABTest = result ? FetchStateForABTest.Fetched : FetchStateForABTest.Error;
                        onFetchedForABTest?.Invoke(errorOnFetchedForABTest);
                        EventManager.instance.GetEvent(EventConstant.ON_FETCHED_FOR_AB_TEST)?.Invoke();
                    });
                }
            }
        }

        public void AddFetchedForABTestEventListener(Action onSuccess, Action<Error> onFailure)
        {
            if (IsABTesting)
            {
                var action = EventManager.instance.GetEvent(EventConstant.ON_FETCHED_FOR_AB_TEST);
                if (action == null)
                    EventManager.instance.AddEvent(EventConstant.ON_FETCHED_FOR_AB_TEST, delegate { TrigerEventForABTest(onSuccess, onFailure); });
                else
                    TrigerEventForABTest(onSuccess, onFailure);
            }

            void TrigerEventForABTest(Action onSuccess, Action<Error> onFailure)
            {
                if (errorOnFetchedForABTest == Error.None)
                    onSuccess?.Invoke();
                else if (onFailure != null)
                    onFailure(errorOnFetchedForABTest);
            }
        }

        public bool GetBool(string key, bool defaultValue)
        {
            return ContainsKey(key) ? GetValue(key).BooleanValue : defaultValue;
        }

        public int GetInt(string key, int defaultValue)
        {
            return ContainsKey(key) ? (int)GetValue(key).LongValue : defaultValue;
        }

        public long GetLong(string key, long defaultValue)
        {
            return ContainsKey(key) ? GetValue(key).LongValue : defaultValue;
        }

        public float GetFloat(string key, float defaultValue)
        {
            return ContainsKey(key) ? (float)GetValue(key).DoubleValue : defaultValue;
        }

        public double GetDouble(string key, double defaultValue)
        {
            return ContainsKey(key) ? GetValue(key).DoubleValue : defaultValue;
        }

        public string GetString(string key, string defaultValue)
        {
            return ContainsKey(key) ? GetValue(key).StringValue : defaultValue;
        }

        /// <summary>
        /// The value of key names one of the prefabs or assets kept as defaults of type T.
        /// </summary>
        public T GetResource<T>(string key, T defaultValue = null) where T : UnityEngine.Object
        {
            return defaults.TryGetValue(typeof(T).FullName + "$" + GetString(key, null), out var value) && value is T resource
                ? resource
                : defaultValue;
        }

        public T GetJson<T>(string key, T defaultValue = null) where T : RemoteConfigJson
        {
            return GetConfig<T>(key) ?? defaultValue;
        }

        /// <summary>
        /// The json value of key read as T; a config set for key when the value is missing or no json.
        /// </summary>
        public T GetConfig<T>(string key) where T : RemoteConfigJson
        {
            var json = GetString(key, null);
            try
            {
                var config = JsonUtility.FromJson<T>(json);
                if (!string.IsNullOrEmpty(json) && config != null)
                {
                    config.Json = json;
                    config.ConfigKey = key;
                    return config;
                }
            }
            catch (Exception)
            {
            }

            return configs.TryGetValue(key, out var set) ? set as T : null;
        }

        public void SetConfig(string key, RemoteConfigJson config)
        {
            config.ConfigKey = key;
            configs[key] = config;
        }

        public bool ContainsKey(string key)
        {
            return FirebaseRemoteConfig.DefaultInstance.Keys.Contains(key);
        }

        private static ConfigValue GetValue(string key)
        {
            return FirebaseRemoteConfig.DefaultInstance.GetValue(key);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Firebase;
using Firebase.Extensions;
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

        public void Init()
        {
            SetDefaults();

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
        }

        private void RegisterRemoteConfigValuesInScene(Scene scene)
        {
            remoteConfigBindings = new Dictionary<string, RemoteConfigBinding>();
            foreach (var go in scene.GetRootGameObjects())
            {
                var monoBehaviours = go.GetComponentsInChildren<MonoBehaviour>(true);
                foreach (var monoBehaviour in monoBehaviours)
                {
                    var dictionary = new Dictionary<MemberInfo, Func<object, string[]>>();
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
                                        dictionary.Add(field, indexGetter);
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
                                        dictionary.Add(property, indexGetter);
                                    }
                                }
                            }
                        }

                        if (dictionary.Count > 0)
                        {
                            remoteConfigBindings.Add(monoBehaviour.GetInstanceID().ToString(),
                                new RemoteConfigBinding { Target = monoBehaviour, KeyedIndexGetter = dictionary });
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

                    foreach (var fieldInfo in fields)
                    {
                        // 필드에부가된 사용자 지정특성을 검색합니다.
                        var customAttributes = fieldInfo.GetCustomAttributes(false);
                        foreach (var attr in customAttributes)
                            if (attr is DefaultValueForRemoteConfig defaultValue)
                            {
                                if (fieldInfo.FieldType == typeof(bool))
                                    defaults.Add(fieldInfo.Name, (bool)defaultValue.Value);
                                else if (fieldInfo.FieldType == typeof(int))
                                    defaults.Add(fieldInfo.Name, Convert.ToInt32(defaultValue.Value));
                                else if (fieldInfo.FieldType == typeof(long))
                                    defaults.Add(fieldInfo.Name, Convert.ToInt64(defaultValue.Value));
                                else if (fieldInfo.FieldType == typeof(double))
                                    defaults.Add(fieldInfo.Name, Convert.ToDouble(defaultValue.Value));
                                else if (fieldInfo.FieldType == typeof(float))
                                    defaults.Add(fieldInfo.Name, Convert.ToSingle(defaultValue.Value));
                                else if (fieldInfo.FieldType == typeof(string))
                                    defaults.Add(fieldInfo.Name, defaultValue.Value);
                                else if (defaultValue.Value is GameObject prefab)
                                {
                                    var component = prefab.GetComponent(fieldInfo.FieldType);
                                    if (component != null)
                                        defaults.Add(component.GetType().FullName + "$" + prefab.name, component);
                                }
                                else if (defaultValue.Value is ScriptableObject so)
                                {
                                    defaults.Add(so.GetType().FullName + "$" + so.name, so);
                                }
                                else if (defaultValue.Value is RemoteConfigJson json)
                                {
                                    defaults.Add(json.GetType().FullName + "$" + json.name, json);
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
                                    defaults.Add(propertyInfo.Name, (bool)defaultValue.Value);
                                else if (propertyInfo.PropertyType == typeof(int))
                                    defaults.Add(propertyInfo.Name, Convert.ToInt32(defaultValue.Value));
                                else if (propertyInfo.PropertyType == typeof(long))
                                    defaults.Add(propertyInfo.Name, Convert.ToInt64(defaultValue.Value));
                                else if (propertyInfo.PropertyType == typeof(double))
                                    defaults.Add(propertyInfo.Name, Convert.ToDouble(defaultValue.Value));
                                else if (propertyInfo.PropertyType == typeof(float))
                                    defaults.Add(propertyInfo.Name, Convert.ToSingle(defaultValue.Value));
                                else if (propertyInfo.PropertyType == typeof(string))
                                    defaults.Add(propertyInfo.Name, defaultValue.Value);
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
        }

        public void ActivateFetched(Action<bool> activated = null)
        {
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
            return true;
        }

        public int GetInt(string key, int defaultValue)
        {
            return 0;
        }

        public long GetLong(string key, long defaultValue)
        {
            return 0;
        }

        public float GetFloat(string key, float defaultValue)
        {
            return 0;
        }

        public double GetDouble(string key, double defaultValue)
        {
            return 0;
        }

        public string GetString(string key, string defaultValue)
        {
            return null;
        }

        public T GetResource<T>(string key, T defaultValue = null) where T : UnityEngine.Object
        {
            return defaultValue;
        }

        public T GetJson<T>(string key, T defaultValue = null) where T : RemoteConfigJson
        {
            return defaultValue;
        }

        public bool ContainsKey(string key)
        {
            return true;
        }
    }
}

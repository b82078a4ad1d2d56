namespace TalreLia
{
    using UnityEngine;

    public static class ScreenUtility
    {
        public enum Model
        {
            Others,

            // iPhone
            iPhoneX_XS_11Pro_12mini,
            iPhoneXR_11,
            iPhoneXSMax_11ProMax,
            iPhone12_12Pro,
            iPhone12ProMax,
            // iPad
            iPadPro11,
            iPadPro12_9_3rd,
        }

        public enum ScreenFormat
        {
            Portrait,
            Square,
            Landscape,
        }

        private static string[]     ModelNames = new string[]
        {
            "Others",
            // iPhone
            "iPhoneX_XS_11Pro_12mini",
            "iPhoneXR_11",
            "iPhoneXSMax_11ProMax",
            "iPhone12_12Pro",
            "iPhone12ProMax",
            // iPad
            "iPadPro_11",
            "iPadPro_12.9_3rd",
        };

        /// <summary>
        /// 해상도별 범위
        /// x: width / downBound
        /// y: width / upBound * safeAreaRatioY
        /// </summary>
        public static Vector2Int[]  Resolutions         = new Vector2Int[]
        {
            // x: width / downBound
            // y: width / upBound * safeAreaRatioY
            new Vector2Int(1334, 2000), // iPhoneX_XS_11Pro_12mini
            new Vector2Int(1435, 2000), // iPhoneXR_11
            new Vector2Int(1519, 2001), // iPhoneXSMax_11ProMax
            new Vector2Int(1400, 1900), // iPhone_12
            new Vector2Int(1564, 2000), // iPhone12ProMax
            new Vector2Int(1526, 2001), // iPadPro11
            new Vector2Int(1361, 2000), // iPadPro12_9_3rd
        };

        private static Rect[,]       SafeAreaResolutions = new Rect[,]
        {
            { new Rect(0, 0, 1f, 0.8646f), new Rect(0, 0, 1f, 1f), new Rect(0, 0, 0.9351f, 1), },   // iPhoneX_XS_11Pro_12mini
            { new Rect(0, 0, 1, 0.863f),   new Rect(0, 0, 1, 1f),  new Rect(0, 0, 0.93f, 1f),   },   // iPhoneXR_11
            { new Rect(0, 0, 1, 0.863f),   new Rect(0, 0, 1, 1f),  new Rect(0, 0, 0.9323f, 1)   },   // iPhoneXSMax_11ProMax
            { new Rect(0, 0, 1, 0.8542f),  new Rect(0, 0, 1, 1f),  new Rect(0, 0, 0.9363f, 1)   },   // iPhone12_12Pro
            { new Rect(0, 0, 0.9988f, 1f), new Rect(0, 0, 0.9988f, 1f), new Rect(0, 0, 0.9326f, 1f) },   // iPhone12ProMax
            { new Rect(0, 0, 1f, 0.8651f), new Rect(0, 0, 1f, 1f), new Rect(0, 0, 0.935f, 1f),       },   // iPadPro11
            { new Rect(0, 0, 1f, 0.8661f), new Rect(0, 0, 1f, 1f), new Rect(0, 0, 0.934f, 1f),       },   // iPadPro12_9_3rd
        };

        public static string GetModelName(Model model)
        {
            return ModelNames[(int)model];
        }

        public static Vector2Int GetResolution(Model model)
        {
            return Resolutions[(int)model - 1];
        }

        public static Model GetModels()
        {
#if UNITY_EDITOR
            if (UnityEditor.EditorUserBuildSettings.activeBuildTarget != UnityEditor.BuildTarget.iOS)
            {
                return Model.Others;
            }
#endif
            if (Application.platform != RuntimePlatform.IPhonePlayer ||
                ClassSingleton.IsConnectedRemote())
            {
                return Model.Others;
            }

            Vector2Int screen = new Vector2Int(Screen.width, Screen.height);
            for (int i = 1; i < ModelNames.Length; i++)
            {
                Vector2Int target = Resolutions[i - 1];
                if (screen.x >= target.x && screen.y <= target.y)
                {
                    return (Model)i;
                }
            }

            return Model.Others;
        }

        public static bool IsHigherIPhoneXResolution()
        {
#if UNITY_EDITOR
            if (ClassSingleton.IsTestPlayer())
            {
                return true;
            }
#endif
            return GetSafeArea().height >= 0.96f;
        }

        public static Rect GetScreenArea()
        {
            return new Rect(0, 0, 1, 1);
        }

        /// <summary>
        /// get device safe area
        /// </summary>
        /// <param name="simulates">whether to simulates</param>
        /// <returns>safe area</returns>
        public static Rect GetSafeArea(bool simulates = false)
        {
            return GetSafestArea(simulates);
        }

        public static Rect GetSafestArea(bool simuraltes)
        {
#if UNITY_EDITOR
            if (ClassSingleton.IsTestPlayer())
            {
                return GetScreenArea();
            }

            // 시뮬레이터 설정 시 모바일에서 모니터용 세이프 지역로 반환되는 버그 있어 임시 방편으로 처리
            if ((simuraltes || UnityEditor.EditorUserBuildSettings.activeBuildTarget == UnityEditor.BuildTarget.StandaloneWindows) &&
                (UnityEditor.EditorUserBuildSettings.activeBuildTarget == UnityEditor.BuildTarget.iOS ||
                 UnityEditor.EditorUserBuildSettings.activeBuildTarget == UnityEditor.BuildTarget.Android))
            {
                var model = GetModels();
                if (model != Model.Others)
                {
                    return SafeAreaResolutions[(int)model - 1, (int)GetScreenFormat()];
                }
            }
#endif
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.Android ||
                ClassSingleton.IsConnectedRemote())
            {
                // Screen.safeArea is in pixels; the other branches and callers use 0..1 of the screen.
                Rect safeArea = Screen.safeArea;
                return new Rect(safeArea.x / Screen.width, safeArea.y / Screen.height, safeArea.width / Screen.width, safeArea.height / Screen.height);
            }

            return GetScreenArea();
        }

        public static ScreenFormat GetScreenFormat()
        {
            return IsPortrait() ? ScreenFormat.Portrait : IsSquare() ? ScreenFormat.Square : ScreenFormat.Landscape;
        }

        public static bool IsPortrait()
        {
            return Screen.width < Screen.height;
        }

        public static bool IsLandscape()
        {
            return Screen.width > Screen.height;
        }

        public static bool IsSquare()
        {
            return Screen.width == Screen.height;
        }
    }
}

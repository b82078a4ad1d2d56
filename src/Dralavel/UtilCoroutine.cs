namespace Dralavel
{
    public static class UtilCoroutine
    {
        public static class ConditionAction
        {
            public enum ExtensionType
            {
                RotationX,
            }

            /// <summary>
            /// A lerp that follows a part's change and takes it back over its duration.
            /// </summary>
            public class ExtensionCoroutines
            {
                public ExtensionType Type { get; }

                public LerpCoroutine<UnityEngine.Vector3> Lerp { get; }

                public float Duration { get; }

                public ExtensionCoroutines(ExtensionType type, LerpCoroutine<UnityEngine.Vector3> lerp, float duration)
                {
                    Type = type;
                    Lerp = lerp;
                    Duration = duration;
                }
            }
        }
    }
}

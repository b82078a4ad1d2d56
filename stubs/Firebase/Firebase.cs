// Stand-in for the Firebase Unity SDK's app core (Firebase.FirebaseApp, Firebase.Extensions): the local
// dependencies are present; continuations run on the caller's (main) thread. Not Firebase's code.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public sealed class FirebaseApp
    {
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(CheckDependencies());
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            try { task.Wait(); } catch (AggregateException) { }
            continuation(task);
            return Task.CompletedTask;
        }

        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation) =>
            ((Task)task).ContinueWithOnMainThread(_ => continuation(task));
    }
}

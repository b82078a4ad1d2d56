using System;
using System.Collections.Generic;
using SolroTix;

/// <summary>
/// Hands out one shared object of each type, made on first request.
/// </summary>
public class DependencyInjector : Singleton<DependencyInjector>
{
    private readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();

    public T GetSingletonObject<T>() where T : class, new()
    {
        if (!singletons.TryGetValue(typeof(T), out var singleton))
        {
            singleton = new T();
            singletons.Add(typeof(T), singleton);
        }
        return (T)singleton;
    }
}

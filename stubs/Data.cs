// Stand-in for the ABP package Volo.Abp.Data, which NuGet here does not serve: only what this project calls.
using System.Collections.Immutable;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Data;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class ConnectionStringNameAttribute(string name) : Attribute
{
    public string Name { get; } = name;
}

public interface IDataFilter
{
    IDisposable Disable<TFilter>() where TFilter : class;

    bool IsEnabled<TFilter>() where TFilter : class;
}

/// <summary>Every filter is on until disabled; the disabled ones flow with the async call.</summary>
public class DataFilter : IDataFilter, ISingletonDependency
{
    private readonly AsyncLocal<ImmutableHashSet<Type>> _disabled = new();

    public IDisposable Disable<TFilter>() where TFilter : class
    {
        var previous = _disabled.Value ?? ImmutableHashSet<Type>.Empty;
        _disabled.Value = previous.Add(typeof(TFilter));
        return new DisposeAction(() => _disabled.Value = previous);
    }

    public bool IsEnabled<TFilter>() where TFilter : class
    {
        return _disabled.Value?.Contains(typeof(TFilter)) != true;
    }
}

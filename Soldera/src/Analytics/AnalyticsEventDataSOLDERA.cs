/*
 * Wraps a pooled analytics event DTO and keeps two name-keyed lookups beside it: one of parameter
 * wrappers and one of their plain values, which Parameters hands out. Instances come from
 * AnalyticsEventSOLDERAPool through Create, which fills them from a DTO through UpdateWithDto.
 * AddParameter later writes to both lookups and to the DTO's parameter list. Reset and Dispose
 * return the held parameter wrappers to their pool and empty the lookups so the instance can be
 * used again.
 */
using System;
using System.Collections.Generic;
using Soldera.Utils;
using Com.NordeVo.Calls.Dto;
using SOLDERA.Map.Utils;

namespace Analytics
{
public class AnalyticsEventDataSOLDERA : IDisposable, IAnalyticsEventData, IPoolable
{
    /// <summary>
    /// The DTO this event reads and writes; DateTimestamp and AddParameter change it directly, and
    /// ToDto returns this same object.
    /// </summary>
    private Com.NordeVo.Calls.Dto.AnalyticsEvent _dto;
    /// <summary>
    /// Keyed by parameter name; _paramValues holds the same keys with each wrapper's Value, so
    /// Parameters can return plain values without building a new dictionary.
    /// </summary>
    private Dictionary<string, AnalyticsEventParamSOLDERA> _params;
    private Dictionary<string, object> _paramValues;

    public AnalyticsEventDataSOLDERA() { }

    /// <summary>
    /// Always takes its instance from the pool. Hand it back through
    /// AnalyticsEventSOLDERAPool.ReleasePooledEvent when finished.
    /// </summary>
    public static AnalyticsEventDataSOLDERA Create(AnalyticsEventType type)
    {
        // The new DTO has no parameter list, so UpdateWithDto adds nothing to the lookups and the
        // event starts without parameters until AddParameter is called.
        return Create(new Com.NordeVo.Calls.Dto.AnalyticsEvent {type = type});
    }
    public static AnalyticsEventDataSOLDERA Create(Com.NordeVo.Calls.Dto.AnalyticsEvent dto)
    {
        var evt = AnalyticsEventSOLDERAPool.GetPooledEvent();
        return evt.UpdateWithDto(dto);
    }


    public AnalyticsEventDataSOLDERA UpdateWithDto(Com.NordeVo.Calls.Dto.AnalyticsEvent dto)
    {
        // A null DTO returns this instance to the pool and yields null, so Create(null) gives null
        // rather than an empty event.
        if (dto == null)
        {
            AnalyticsEventSOLDERAPool.ReleasePooledEvent(this);
            return null;
        }

        _dto = dto;

        if (dto.event_parameters != null)
        {
            var paramCount = dto.event_parameters.Count;
            if (paramCount > 0)
            {
                // The lookups are created lazily and kept across reuse; Reset empties them but
                // does not discard them.
                if (_params == null)
                {
                    _params = new Dictionary<string, AnalyticsEventParamSOLDERA>();
                }
                if (_paramValues == null)
                {
                    _paramValues = new Dictionary<string, object>();
                }

                for (var i = 0; i < paramCount; ++i)
                {
                    var param = AnalyticsEventParamSOLDERA.Create(dto.event_parameters[i]);
                    // Entries without a name, or repeating a name already taken, go straight back
                    // to the parameter pool, so the first entry for a name wins: with two 'level'
                    // entries, only the first value is kept in the lookups.
                    if (param.Name == null || _params.ContainsKey(param.Name))
                    {
                        AnalyticsEventParamSOLDERAPool.ReleasePooledParam(param);
                    }
                    else
                    {
                        _params.Add(param.Name, param);
                        _paramValues.Add(param.Name, param.Value);
                    }
                }
            }
        }

        return this;
    }

    public Com.NordeVo.Calls.Dto.AnalyticsEvent ToDto()
    {
        return _dto;
    }

    public long DateTimestamp
    {
        get
        {
            // Reads and writes go straight to the DTO, so this throws if no DTO has been set.
            return _dto.date_timestamp;
        }
        set
        {
            _dto.date_timestamp = value;
        }
    }

    /// <summary>
    /// Empties the DTO's parameter list, then returns each wrapper in _params to its pool and
    /// clears both lookups together so their keys stay matched.
    /// </summary>
    private void _releaseParams()
    {
        if (_dto != null && _dto.event_parameters != null)
        {
            _dto.event_parameters.Clear();
        }
        if (_params == null)
        {
            return;
        }
        Loop.forEach(_params, _releaseParam);
        _params.Clear();
        _paramValues.Clear();
    }
    private void _releaseParam(KeyValuePair<string, AnalyticsEventParamSOLDERA> kvp)
    {
        // Null entries are skipped rather than passed to the pool.
        if (kvp.Value == null)
        {
            return;
        }
        AnalyticsEventParamSOLDERAPool.ReleasePooledParam(kvp.Value);
    }
    
    /// <summary>
    /// Parameters are cleared even when no DTO is set; the timestamp is set to -1 only when a DTO
    /// exists.
    /// </summary>
    public void Reset()
    {
        _releaseParams();

        if (_dto == null)
        {
            return;
        }

        _dto.date_timestamp = -1;
        _releaseParams();
    }

    public void Dispose()
    {
        Reset();
    }

    public bool ContainsParameter(string name)
    {
        if (_params == null)
            return false;

        return _params.ContainsKey(name);
    }

    /// <summary>
    /// Returns the stored wrapper's Value, so the result is a string, int, long or bool by that
    /// getter's rules, or null when the name is missing or no lookup exists yet.
    /// </summary>
    public object GetParameterValue(string name)
    {
        if (_params == null)
        {
            return null;
        }
        AnalyticsEventParamSOLDERA param = null;
        if (_params.TryGetValue(name, out param))
        {
            return param.Value;
        }
        return null;
    }

    public void AddParameter(string name, object value)
    {
        // Null names or values are ignored, as is any call made before a DTO has been set.
        if (name == null || value == null)
        {
            return;
        }
        if (_dto == null)
        {
            return;
        }
        if (_dto.event_parameters == null)
        {
            _dto.event_parameters = new List<AnalyticsParam>();
        }
        if (_params == null)
        {
            _params = new Dictionary<string, AnalyticsEventParamSOLDERA>();
            _paramValues = new Dictionary<string, object>();
        }
        AnalyticsEventParamSOLDERA param = null;
        // A new name gets a fresh pooled wrapper. An existing name reuses its wrapper, and the
        // lines below overwrite its name and value in place.
        if (!_params.TryGetValue(name, out param))
        {
            param = AnalyticsEventParamSOLDERA.Create();
            _params.Add(name, param);
            _paramValues.Add(name, value);
        }

        param.Name = name;
        param.Value = value;
        _paramValues[name] = value;

        // Appending the wrapper's DTO is what makes the parameter part of what ToDto returns.
        _dto.event_parameters.Add(param.ToDto());
    }

    public string Action
    {
        // The enum name of the event type, or null before a DTO is set.
        get { return _dto == null ? null : _dto.type.ToString(); }
    }
    public Dictionary<string, object> Parameters
    {
        get { return _paramValues; }
    }
}
}

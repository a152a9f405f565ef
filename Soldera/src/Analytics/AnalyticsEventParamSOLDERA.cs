/*
 * Wraps one analytics parameter DTO that has a name and four typed value slots: bool, int, long
 * and string. Each setter first clears all the value slots, so only the last value written
 * survives. Empty slots are marked by -1 for int and long, null for string and false for bool.
 * Value stores an object in the slot that matches its type and reads back the first filled slot in
 * the order string, int, long, bool. Instances come from AnalyticsEventParamSOLDERAPool through
 * Create.
 */
using System;
using Soldera.Utils;
using Com.NordeVo.Calls.Dto;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Analytics
{
public class AnalyticsEventParamSOLDERA : IDisposable, IPoolable
{
    /// <summary>
    /// The getter creates the DTO on first use with no name and cleared slots, so the setters never
    /// meet null; the getters below read __dto directly and return defaults when it is null.
    /// </summary>
    private AnalyticsParam _dto
    {
        get
        {
            if (__dto != null)
            {
                return __dto;
            }
            __dto = new AnalyticsParam();
            __dto.name = null;
            _resetValues();
            return __dto;
        }
    }
    private AnalyticsParam __dto;

    public AnalyticsEventParamSOLDERA() { }

    public static AnalyticsEventParamSOLDERA Create(AnalyticsParam dto = null)
    {
        var param = AnalyticsEventParamSOLDERAPool.GetPooledParam();
        return param.UpdateWithDto(dto);
    }
    
    public AnalyticsEventParamSOLDERA UpdateWithDto(AnalyticsParam dto)
    {
        // A null argument keeps the current DTO, or creates a fresh one if there is none yet.
        this.__dto = dto == null ? _dto : dto;
        return this;
    }
    
    public AnalyticsParam ToDto()
    {
        return _dto;
    }



    public string Name
    {
        get { return __dto == null ? null : this.__dto.name; }
        set
        {
            // Setting the name also clears the values, so the name has to be set before the value,
            // as AddParameter does.
            _resetValues();
            this._dto.name = value;
        }
    }
    public int ValueInt
    {
        get { return __dto == null ? -1 : __dto.value_int; }
        set
        {
            _resetValues();
            this._dto.value_int = value;
        }
    }
    public long ValueLong
    {
        get { return __dto == null ? -1 : __dto.value_long; }
        set
        {
            _resetValues();
            this._dto.value_long = value;
        }
    }
    public string ValueString
    {
        get { return __dto == null ? null : __dto.value_string; }
        set
        {
            _resetValues();
            this._dto.value_string = value;
        }
    }
    public bool ValueBool
    {
        get { return __dto == null ? false : __dto.value_bool; }
        set
        {
            _resetValues();
            this._dto.value_bool = value;
        }
    }
    public object Value
    {
        get
        {
            // The slots are checked as string, int, long, then bool: a long 7 leaves the string
            // slot null and the int slot at -1, so it is found at the third check.
            if (ValueString != null)
            {
                return ValueString;
            }
            if (ValueInt != -1)
            {
                return ValueInt;
            }
            if (ValueLong != -1)
            {
                return ValueLong;
            }
            return ValueBool;
        }
        set
        {
            // long is tested before int. An ObscuredInt is converted and stored in the int slot.
            // Any other type leaves the parameter unchanged.
            if (value is string)
            {
                ValueString = (string) value;
            }
            else if (value is long)
            {
                ValueLong = (long) value;
            }
            else if (value is int)
            {
                ValueInt = (int) value;
            }
            else if (value is bool)
            {
                ValueBool = (bool) value;
            }
            else if (value is ObscuredInt)
            {
                ValueInt = (ObscuredInt) value;
            }
        }
    }
    
    /// <summary>
    /// Clears the name as well as the values; an instance without a DTO is left as it is.
    /// </summary>
    public void Reset()
    {
        if (__dto == null)
        {
            return;
        }
        __dto.name = null;
        _resetValues();
    }

    /// <summary>
    /// These empty markers are the values that the getters and Value compare against.
    /// </summary>
    private void _resetValues()
    {
        if (__dto == null)
        {
            return;
        }

        __dto.value_bool = false;
        __dto.value_int = -1;
        __dto.value_long = -1;
        __dto.value_string = null;
    }

    public void Dispose()
    {
        Reset();
    }
}
}

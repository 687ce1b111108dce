/*
 * Typed get and set access to settings by string key; numeric and bool getters return nullable
 * types, and each setter returns a bool result.
 */
using System;

namespace Utility.Configuration
{
    public interface IPropertyService
    {
        int? GetIntValue(String key);
        bool? GetBoolValue(String key);
        String GetStringValue(String key);
        double? GetDoubleValue(String key);
        bool SetBoolValue(String key, bool value);
        bool SetIntValue(String key, int value);
        bool SetDoubleValue(String key, double value);
        bool SetStringValue(String key, String value);
    }
}

/*
 * Reads voice_effects.json from the application's base directory into a map from effect section to
 * parameter name to float, then answers lookups from that map. Any missing value falls back to a
 * default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace voxMod_Fm
{
    public static class EffectConfig
    {
        private static readonly string ConfigPath = Path.Combine(AppContext.BaseDirectory, "voice_effects.json");
        private static Dictionary<string, Dictionary<string, float>>? _cache;

        public static void Load()
        {
            try
            {
                if (File.Exists(ConfigPath))
                {
                    var json = File.ReadAllText(ConfigPath);
                    // A JSON document that is just null deserializes to null, which is replaced by
                    // an empty map.
                    _cache = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, float>>>(json) ?? new();
                }
                else
                {
                    _cache = new();
                }
            }
            catch (Exception)
            {
                _cache = new();
            }
        }

        public static float Get(string effect, string param, float defaultValue = 0.5f)
        {
            // Before Load runs, or for a section stored as null, the default is returned.
            if (_cache != null && _cache.TryGetValue(effect, out var p) && p != null && p.TryGetValue(param, out var v))
                return v;
            return defaultValue;
        }
    }
}

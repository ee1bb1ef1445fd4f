// Stand-in for JsonFx (the copy bundled with the A* Pathfinding Project): reads and writes public
// fields, handing on to System.Text.Json.
using System;
using System.Text.Json;

namespace Pathfinding.Serialization.JsonFx
{
	public static class JsonReader
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>Empty text reads as null.</summary>
		public static object Deserialize(string value, Type type)
		{
			return string.IsNullOrEmpty(value) ? null : JsonSerializer.Deserialize(value, type, options);
		}

		internal static JsonSerializerOptions Options { get { return options; } }
	}

	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType(), JsonReader.Options);
		}
	}
}

namespace JsonFx.Json
{
	/// <summary>Four scripts import this namespace; from another assembly it exists only with a type in it.</summary>
	public static class JsonFxNamespace
	{
	}
}

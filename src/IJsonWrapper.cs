using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;


/// <summary>
/// Wraps a JSON value of any kind as list, dictionary and typed value.
/// </summary>
public interface IJsonWrapper : IList, ICollection, IDictionary, IEnumerable, IOrderedDictionary
{
	bool IsArray { get; }
	bool IsBoolean { get; }
	bool IsDouble { get; }
	bool IsInt { get; }
	bool IsLong { get; }
	bool IsObject { get; }
	bool IsString { get; }

	bool GetBoolean();
	double GetDouble();
	int GetInt();
	JsonType GetJsonType();
	long GetLong();
	string GetString();

	void SetBoolean(bool val);
	void SetDouble(double val);
	void SetInt(int val);
	/// <summary>
	/// Changes which kind of value the node holds.
	/// </summary>
	void SetJsonType(JsonType type);
	void SetLong(long val);
	void SetString(string val);

	string ToJson();
	void ToJson(JsonWriter writer);
}

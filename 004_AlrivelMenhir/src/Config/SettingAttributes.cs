using System;

namespace Alrivel.Menhir.Config
{
	/// <summary>
	/// The setting's text is kept in a CDATA section of the settings file, so it stays as it is
	/// (URLs, paths, markup).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class CdataSettingAttribute : Attribute
	{
	}

	/// <summary>
	/// The setting's text is kept Base64 encoded (of its UTF-8 bytes) in the settings file.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class Base64EncodedSettingAttribute : Attribute
	{
	}

	/// <summary>
	/// The setting's value is kept as a whole serialized object graph (binary serialization,
	/// Base64 encoded); its type and the types in it must be [Serializable].
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ObjectSerializedSettingAttribute : Attribute
	{
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace ZP.DB
{
	/// <summary>
	/// Reads a data table from Resources: tab-separated text, a header row of field names, then
	/// one row per line, each cell filled into the field of that name.
	/// </summary>
	public static class TableLoader
	{
		public static List<T> Load<T>(string name) where T : new()
		{
			TextAsset ta = Resources.Load(name, typeof(TextAsset)) as TextAsset;
			string[] lines = ta.text.Replace("\r", string.Empty).Split('\n');
			string[] header = lines[0].Split('\t');
			List<T> rows = new List<T>();
			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i].Length == 0)
					continue;
				string[] cells = lines[i].Split('\t');
				T row = new T();
				for (int j = 0; j < header.Length; j++)
				{
					FieldInfo field = typeof(T).GetField(header[j]);
					field.SetValue(row, Parse(cells[j], field.FieldType));
				}
				rows.Add(row);
			}
			return rows;
		}

		/// <summary>
		/// Arrays are split by '|', Vector3 is "x,y,z", engine objects (AudioClip, GameObject, ...)
		/// are loaded by name with Resources.Load; int, float, bool and string convert as text.
		/// </summary>
		private static object Parse(string text, Type type)
		{
			if (type.IsArray)
			{
				string[] parts = text.Split('|');
				Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++)
					array.SetValue(Parse(parts[i], type.GetElementType()), i);
				return array;
			}
			if (type == typeof(Vector3))
			{
				string[] v = text.Split(',');
				return new Vector3(float.Parse(v[0], CultureInfo.InvariantCulture), float.Parse(v[1], CultureInfo.InvariantCulture), float.Parse(v[2], CultureInfo.InvariantCulture));
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
				return Resources.Load(text, type);
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}

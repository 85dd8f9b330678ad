/*
 * Wraps a System.Drawing CharacterRange in a struct. Its First and Length properties read and
 * write the wrapped range, and GetObjectData writes both values under the names First and Length,
 * which the serialization constructor reads back.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace GALVETIX.Common.DataParser
{
	[Serializable()]
	public struct SerializableCharacterRange : ISerializable
	{
		#region Private Members

		private CharacterRange range;

		#endregion

		#region Constructors

		public SerializableCharacterRange(int First, int Length)
		{
			range = new CharacterRange(First, Length);
		}

		/// <summary>
		/// Reads back the two values GetObjectData wrote.
		/// </summary>
		private SerializableCharacterRange(SerializationInfo info, StreamingContext context)
		{
			range = new CharacterRange(info.GetInt32("First"), info.GetInt32("Length"));
		}

		#endregion

		#region Public Members

		public int First
		{
			set { range.First = value; }
			get { return range.First; }
		}

		public int Length
		{
			set { range.Length = value; }
			get { return range.Length; }
		}

		#endregion

		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("First", range.First);
			info.AddValue("Length", range.Length);
		}

		#endregion


	}
}

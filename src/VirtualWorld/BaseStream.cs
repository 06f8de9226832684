/*
 * Binary serialization in two directions: InStream appends values to a growing byte array, and
 * OutStream reads them back from a fixed array in the same order. Numbers use BitConverter's byte
 * layout, booleans take one byte and Guids 16 bytes. Strings are a UTF-8 body behind a length
 * prefix whose width StringLenRW sets for both sides. Both classes keep a cursor in _pointer,
 * check the bounds before each write or read, and throw OutOfBoundException rather than pass a
 * limit.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace VirtualWorld
{
	/// <summary>
	/// Chooses the width of a string's length prefix: a 2-byte short when true, else a 4-byte int.
	/// Both ends of a link must use the same width.
	/// </summary>
	public static class StringLenRW
	{
		public static bool bStringLenIsShort = true;
		
		public static int GetByteNumOfStringLen() {
			return bStringLenIsShort ? sizeof(short) : sizeof(int);
		}
	}
	
	/// <summary>
	/// Thrown when a write passes the size limit or a read passes the end of the data.
	/// </summary>
	public class OutOfBoundException : Exception
	{
	}
	
	/// <summary>
	/// What both streams share: the byte array, the cursor and the UTF-8 codec for strings.
	/// </summary>
	public class BaseStream
	{
		protected static readonly Encoding utf8 = Encoding.UTF8;
		protected int _pointer;
		protected byte[] _stream;
		
		/// <summary>
		/// A copy of the bytes before the cursor: for an InStream, exactly the message written.
		/// </summary>
		public byte[] GetByteStream() {
			byte[] bytes = new byte[_pointer];
			Buffer.BlockCopy(_stream, 0, bytes, 0, _pointer);
			return bytes;
		}
		
		public int GetSize() {
			return _pointer;
		}
	}
	
	public class InStream : BaseStream
	{
		protected int _limitsize;
		protected int _capacity;
		
		public InStream() {
			_pointer = 0;
			// Writes that would push the total past 200000 bytes throw, and the buffer starts at
			// 32 bytes and grows as needed.
			_limitsize = 200000;
			_capacity = 32;
			_stream = new byte[_capacity];
		}
		//==========================================================================
		#region
		//write methods
		public void WriteGuid(Guid v) {
			// Checking the limit before expand means a rejected write leaves both the buffer and
			// the cursor untouched. The cursor is advanced separately because put copies without
			// moving it.
			checkOverflow(16);
			expand(16);
			put(v.ToByteArray());
			_pointer += 16;
		}

		public void WriteInt(int v) {
			checkOverflow(sizeof(int));
			expand(sizeof(int));
			byte[] temp = BitConverter.GetBytes(v);
			for(int i = 0; i < temp.Length; ++i) {
				_stream[_pointer++] = temp[i];
			}
		}
		
		public void WriteFloat(float v) {
			checkOverflow(sizeof(float));
			expand(sizeof(float));
			byte[] temp = BitConverter.GetBytes(v);
			for(int i = 0; i < temp.Length; ++i) {
				_stream[_pointer++] = temp[i];
			}
		}
		public void WriteDouble(double v) {
			checkOverflow(sizeof(double));
			expand(sizeof(double));
			byte[] temp = BitConverter.GetBytes(v);
			for(int i = 0; i < temp.Length; ++i) {
				_stream[_pointer++] = temp[i];
			}
		}
		public void WriteLong(long v) {
			checkOverflow(sizeof(long));
			expand(sizeof(long));
			byte[] temp = BitConverter.GetBytes(v);
			for(int i = 0; i < temp.Length; ++i) {
				_stream[_pointer++] = temp[i];
			}
		}
		public void WriteChar(char v) {
			checkOverflow(sizeof(char));
			expand(sizeof(char));
			// BitConverter gives two bytes for a char, so this writes 2 bytes, matching ReadChar
			// on the read side.
			byte[] temp = BitConverter.GetBytes(v);
            for (int i = 0; i < temp.Length; ++i) {
				_stream[_pointer++] = temp[i];
			}
		}
		public void WriteByte(byte v) {
			checkOverflow(sizeof(byte));
			expand(sizeof(byte));
			_stream[_pointer++] = v;
		}
		public void WriteShort(short v) {
			checkOverflow(sizeof(short));
			expand(sizeof(short));
			byte[] temp = BitConverter.GetBytes(v);
			for(int i = 0; i < temp.Length; ++i) {
				_stream[_pointer++] = temp[i];
			}
		}
		public void WriteBool(bool v) {
			checkOverflow(sizeof(bool));
			expand(sizeof(bool));
			// BitConverter gives one byte, 1 or 0, and ReadBool turns it back by testing for 1.
			byte[] temp = BitConverter.GetBytes(v);
			for(int i = 0; i < temp.Length; ++i) {
				_stream[_pointer++] = temp[i];
			}
		}
		public void WriteString(string v) {
			// Null is written as an empty string, so the reader gets string.Empty, not null.
			if (v == null) {
				v = string.Empty;
			}
			byte[] temp = utf8.GetBytes(v);
			// Space for the prefix and the body is checked and reserved together, so neither the
			// prefix write nor put can fail halfway through.
			checkOverflow(temp.Length + StringLenRW.GetByteNumOfStringLen());
			expand(temp.Length + StringLenRW.GetByteNumOfStringLen());
			if(StringLenRW.bStringLenIsShort) {
				// The reader takes this prefix as an unsigned short, so lengths from 32768 to
				// 65535 come back correct despite the signed cast.
				WriteShort((short)temp.Length);
			} else {
				WriteInt(temp.Length);
			}
			put(temp);
			_pointer += temp.Length;
		}
		#endregion
		
		//==========================================================================
		protected void put(byte[] arr) {
			Buffer.BlockCopy(arr, 0, _stream, _pointer, arr.Length);
		}
		
		protected void checkOverflow(int size) {
			if((_pointer+size) > _limitsize) {
				throw new OutOfBoundException();
			}
		}
		
		protected void expand(int size) {
			// Growth doubles the capacity below 1024 bytes and adds 1024 above that, then raises
			// it to the exact need if it is still short. Example: at capacity 32 with the cursor
			// at 30, an 8-byte write needs 38, so capacity becomes 64. At 1024, a need of 1100
			// gives 2048, and at 64, a string needing 5000 jumps straight to 5000.
			int required = _pointer + size;
			if(required > _capacity) {
				if(_capacity < 1024) {
					_capacity += _capacity;
				} else {
					_capacity += 1024;
				}
				if (_capacity < required) {
					_capacity = required;
				}
				byte[] expanded = new byte[_capacity];
				// Only the bytes before the cursor are copied, because nothing past it has been
				// written.
				if(_pointer > 0) {
					Buffer.BlockCopy(_stream, 0, expanded, 0, _pointer);
				}
				_stream = expanded;
			}
		}
	}
	
	
	public class OutStream : BaseStream
	{
		protected int _size;
		protected byte[] _stringBytes;
		public OutStream(byte[] stream) {
			// The given array is read in place, not copied, and its full length is the readable
			// size.
			_stream = stream;
			_pointer = 0;
			_size = stream.Length;
		}
		//==========================================================================
		#region
		//read methods
		public Guid ReadGuid() {
			// get checks that 16 bytes remain before copying, so a short buffer throws
			// OutOfBoundException.
			byte[] temp = new byte[16];
			get(temp, 16);
			Guid v = new Guid(temp);
			return v;
		}
		public int ReadInt() {
			checkUnderflow(sizeof(int));
			int temp = BitConverter.ToInt32(_stream, _pointer);
			_pointer += sizeof(int);
			return temp;
		}
		public long ReadLong() {
			checkUnderflow(sizeof(long));
			long temp = BitConverter.ToInt64(_stream, _pointer);
			_pointer += sizeof(long);
			return temp;
		}
		public short ReadShort() {
			checkUnderflow(sizeof(short));
			short temp = BitConverter.ToInt16(_stream, _pointer);
			_pointer += sizeof(short);
			return temp;
		}
		public ushort ReadUShort() {
			checkUnderflow(sizeof(ushort));
			ushort temp = BitConverter.ToUInt16(_stream, _pointer);
			_pointer += sizeof(ushort);
			return temp;
		}
		public float ReadFloat() {
			checkUnderflow(sizeof(float));
			float temp = BitConverter.ToSingle(_stream, _pointer);
			_pointer += sizeof(float);
			return temp;
		}
		public double ReadDouble() {
			checkUnderflow(sizeof(double));
			double temp = BitConverter.ToDouble(_stream, _pointer);
			_pointer += sizeof(double);
			return temp;
		}
		public byte ReadByte() {
			return get();
		}
		public char ReadChar() {
			// Checks and advances 2 bytes, the width ToChar reads.
			checkUnderflow(sizeof(char));
			char temp = BitConverter.ToChar(_stream, _pointer);
			_pointer += sizeof(char);
			return temp;
		}
		public bool ReadBool() {
			byte temp = get();
			return temp == 1;
		}
		public string ReadString() {
			checkUnderflow(StringLenRW.GetByteNumOfStringLen());
			int length;
			if(StringLenRW.bStringLenIsShort) {
				length = ReadUShort();
			} else {
				length = ReadInt();
			}
			// A zero prefix returns at once without touching the scratch buffer.
			if(length == 0) {
				return string.Empty;
			}
			
			// _stringBytes is reused across calls and only ever grows. GetString reads only the
			// first length bytes, so leftovers from a longer earlier string are ignored.
			if(_stringBytes == null || length > _stringBytes.Length) {
				_stringBytes = new byte[length];
			}
			get(_stringBytes, length);
			string temp = utf8.GetString(_stringBytes, 0, length);
			return temp;
		}
		#endregion
		
		//==========================================================================
		protected byte get() {
			checkUnderflow(sizeof(byte));
			return Buffer.GetByte(_stream, _pointer++);
		}
		
		protected void get(byte[] b, int length) {
			checkUnderflow(length);
			Buffer.BlockCopy(_stream, _pointer, b, 0, length);
			_pointer += length;
		}
		
		protected void checkUnderflow(int size) {
			// Example: with 12 bytes and the cursor at 10, reading an int needs 14, so this throws
			// and the cursor stays at 10.
			if((_pointer+size) > _size) {
				throw new OutOfBoundException();
			}
		}
	}
}

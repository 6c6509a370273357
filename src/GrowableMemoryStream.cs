/*
 * Provides an in-memory byte stream over one array, reading and writing at _position and growing
 * the array only when the stream was created from a capacity. _origin, _position, _length and
 * _capacity are all absolute indices into _buffer, while the public length, offset, capacity and
 * seek results subtract _origin. For example, a slice opened at index 10 reports offset 0 while it
 * sits at buffer byte 10. Close clears _isOpen, which the reading, writing and positioning members
 * check before acting.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class GrowableMemoryStream : IDisposable
{
	/// <summary>
	/// The backing array. It is replaced by a larger copy when growth is allowed; otherwise the
	/// caller's array is used in place.
	/// </summary>
	private byte[] _buffer;
	private int _origin;
	private int _position;
	private int _length;
	private int _capacity;
	/// <summary>
	/// Only the capacity constructor sets this, so streams over a caller's array can never grow.
	/// </summary>
	private bool _expandable;
	private bool _writable;
	/// <summary>
	/// Gates GetBuffer. It is true for the capacity constructor, or when publiclyVisible is passed.
	/// </summary>
	private bool _exposable;
	private bool _isOpen;
	private bool _disposed;

	public GrowableMemoryStream()
		: this(0)
	{
	}

	public GrowableMemoryStream(int capacity)
	{
		if (capacity < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28900595), StringDecoder.GetString(28900612));
		}
		_buffer = new byte[capacity];
		_capacity = capacity;
		_expandable = true;
		_writable = true;
		_exposable = true;
		_origin = 0;
		_isOpen = true;
	}

	public GrowableMemoryStream(byte[] buffer)
		: this(buffer, true)
	{
	}

	/// <summary>
	/// The whole array is content: length and capacity both equal buffer.Length, the position
	/// starts at 0, and the stream cannot grow.
	/// </summary>
	public GrowableMemoryStream(byte[] buffer, bool writable)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(StringDecoder.GetString(28900654), StringDecoder.GetString(28900427));
		}
		_buffer = buffer;
		_length = _capacity = buffer.Length;
		_writable = writable;
		_exposable = false;
		_origin = 0;
		_isOpen = true;
	}

	public GrowableMemoryStream(byte[] buffer, int index, int count)
		: this(buffer, index, count, true, false)
	{
	}

	public GrowableMemoryStream(byte[] buffer, int index, int count, bool writable)
		: this(buffer, index, count, writable, false)
	{
	}

	/// <summary>
	/// Opens a window on the array: origin and position start at index, and length and capacity end
	/// at index + count. For example, a 100-byte array with index 10 and count 20 gives origin 10,
	/// length 30, and a GetLength of 20.
	/// </summary>
	public GrowableMemoryStream(byte[] buffer, int index, int count, bool writable, bool publiclyVisible)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException(StringDecoder.GetString(28900659), StringDecoder.GetString(28900427));
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28900676), StringDecoder.GetString(28900470));
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28900681), StringDecoder.GetString(28900470));
		}
		if (buffer.Length - index < count)
		{
			throw new ArgumentException(StringDecoder.GetString(28901216));
		}
		_buffer = buffer;
		_origin = _position = index;
		_length = _capacity = index + count;
		_writable = writable;
		_exposable = publiclyVisible;
		_expandable = false;
		_isOpen = true;
	}

	public bool CanRead()
	{
		return _isOpen;
	}

	public bool CanSeek()
	{
		return _isOpen;
	}

	public bool CanWriteData()
	{
		return _writable;
	}

	public void Close()
	{
		Release(true);
		GC.SuppressFinalize(this);
	}

	public void Dispose()
	{
		Close();
	}

	/// <summary>
	/// Runs only once, because a repeated call finds _disposed set and does nothing. Only the
	/// disposing path closes the stream and blocks writing and growth.
	/// </summary>
	protected void Release(bool disposing)
	{
		if (!_disposed)
		{
			if (disposing)
			{
				_isOpen = false;
				_writable = false;
				_expandable = false;
			}
			_disposed = true;
		}
	}

	/// <summary>
	/// Grows to the largest of the requested size, 256, and twice the current capacity, and reports
	/// whether it reallocated so callers can skip zeroing the fresh array. For example, capacity
	/// 300 needing 310 becomes 600, and capacity 0 needing 10 becomes 256. A negative value comes
	/// from int overflow in the caller's sum.
	/// </summary>
	private bool EnsureCapacity(int value)
	{
		if (value < 0)
		{
			throw new IOException(StringDecoder.GetString(28900690));
		}
		if (value > _capacity)
		{
			int newCapacity = value;
			if (newCapacity < 256)
			{
				newCapacity = 256;
			}
			if (newCapacity < _capacity * 2)
			{
				newCapacity = _capacity * 2;
			}
			SetCapacity(newCapacity);
			return true;
		}
		return false;
	}

	public void Flush()
	{
	}

	public byte[] GetBuffer()
	{
		if (!_exposable)
		{
			throw new UnauthorizedAccessException(StringDecoder.GetString(28900724));
		}
		return _buffer;
	}

	internal byte[] GetRawBuffer()
	{
		return _buffer;
	}

	/// <summary>
	/// Returns the absolute origin and length, not the origin-relative values that the public
	/// getters give.
	/// </summary>
	internal void GetBounds(out int origin, out int length)
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		origin = _origin;
		length = _length;
	}

	internal int GetPosition()
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		return _position;
	}

	internal int ReadInt32()
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		// The position advances before the bounds check. On a short read the position is left at
		// the end and the exception is thrown. Bytes are little-endian, so 01 00 00 00 reads as 1.
		int end = _position += 4;
		if (end > _length)
		{
			_position = _length;
			throw new Exception(StringDecoder.GetString(28900791));
		}
		return _buffer[end - 4] | _buffer[end - 3] << 8 | _buffer[end - 2] << 16 | _buffer[end - 1] << 24;
	}

	internal int SkipBytes(int count)
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		// Skips at most count bytes and never moves backwards; it returns 0 when the position is
		// already at or past the end.
		int skipped = _length - _position;
		if (skipped > count)
		{
			skipped = count;
		}
		if (skipped < 0)
		{
			skipped = 0;
		}
		_position += skipped;
		return skipped;
	}

	public int GetCapacity()
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		return _capacity - _origin;
	}

	public void SetCapacity(int value)
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		// Only bytes 0 to _length are copied, which covers the origin because growable streams
		// start at 0. A value of 0 sets the array to null.
		if (value != _capacity)
		{
			if (!_expandable)
			{
				throw new Exception(StringDecoder.GetString(28900800));
			}
			// Shrinking below the current content is refused.
			if (value < _length)
			{
				throw new ArgumentOutOfRangeException(StringDecoder.GetString(28900832), StringDecoder.GetString(28900853));
			}
			if (value > 0)
			{
				byte[] newBuffer = new byte[value];
				if (_length > 0)
				{
					Buffer.BlockCopy(_buffer, 0, newBuffer, 0, _length);
				}
				_buffer = newBuffer;
			}
			else
			{
				_buffer = null;
			}
			_capacity = value;
		}
	}

	public long GetLength()
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		return _length - _origin;
	}

	public long GetOffset()
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		return _position - _origin;
	}

	public void SetPosition(long value)
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		if (value < 0L)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28899858), StringDecoder.GetString(28900470));
		}
		if (value > int.MaxValue)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28899879), StringDecoder.GetString(28899880));
		}
		// Positions past the end are allowed. Reads there return nothing, and a later write
		// zero-fills the gap.
		_position = _origin + (int)value;
	}

	public int Read([In, Out] byte[] buffer, int offset, int count)
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		if (buffer == null)
		{
			throw new ArgumentNullException(StringDecoder.GetString(28899923), StringDecoder.GetString(28900427));
		}
		if (offset < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28899940), StringDecoder.GetString(28900470));
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28899945), StringDecoder.GetString(28900470));
		}
		if (buffer.Length - offset < count)
		{
			throw new ArgumentException(StringDecoder.GetString(28901216));
		}
		// Copies the smaller of count and the bytes left. Eight or fewer bytes go one by one, and
		// larger runs go through Buffer.BlockCopy.
		int available = _length - _position;
		if (available > count)
		{
			available = count;
		}
		if (available <= 0)
		{
			return 0;
		}
		if (available <= 8)
		{
			int index = available;
			while (--index >= 0)
			{
				buffer[offset + index] = _buffer[_position + index];
			}
		}
		else
		{
			Buffer.BlockCopy(_buffer, _position, buffer, offset, available);
		}
		_position += available;
		return available;
	}

	public int ReadByte()
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		if (_position >= _length)
		{
			return -1;
		}
		return _buffer[_position++];
	}

	public long Seek(long offset, SeekOrigin origin)
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		if (offset > int.MaxValue)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28899954), StringDecoder.GetString(28899880));
		}
		// Each origin is checked so that the result never lands before _origin. The return value
		// is the new origin-relative position.
		switch (origin)
		{
		case SeekOrigin.Begin:
			if (offset < 0L)
			{
				throw new IOException(StringDecoder.GetString(28899975));
			}
			_position = _origin + (int)offset;
			break;
		case SeekOrigin.Current:
			if (offset + _position < _origin)
			{
				throw new IOException(StringDecoder.GetString(28899975));
			}
			_position += (int)offset;
			break;
		case SeekOrigin.End:
			if (_length + offset < _origin)
			{
				throw new IOException(StringDecoder.GetString(28899975));
			}
			_position = _length + (int)offset;
			break;
		default:
			throw new ArgumentException(StringDecoder.GetString(28899995));
		}
		return _position - _origin;
	}

	public void SetLength(long value)
	{
		if (!_writable)
		{
			throw new Exception(StringDecoder.GetString(28900026));
		}
		if (value > int.MaxValue)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28900050), StringDecoder.GetString(28899880));
		}
		// The length is counted from _origin, so this check rejects negatives and keeps _origin +
		// value within int range.
		if (value < 0L || value > int.MaxValue - _origin)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28900071), StringDecoder.GetString(28899880));
		}
		int newLength = _origin + (int)value;
		bool reallocated = EnsureCapacity(newLength);
		// A fresh array from EnsureCapacity is already zero. Otherwise the bytes between the old
		// and new length are cleared, so stale data from an earlier, longer length does not
		// reappear.
		if (!reallocated && newLength > _length)
		{
			Array.Clear(_buffer, _length, newLength - _length);
		}
		_length = newLength;
		if (_position > newLength)
		{
			_position = newLength;
		}
	}

	public byte[] ToArray()
	{
		// Copies from origin through length. It has no open check, so it still works after Close.
		byte[] copy = new byte[_length - _origin];
		Buffer.BlockCopy(_buffer, _origin, copy, 0, _length - _origin);
		return copy;
	}

	public void Write(byte[] buffer, int offset, int count)
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		if (!_writable)
		{
			throw new Exception(StringDecoder.GetString(28900026));
		}
		if (buffer == null)
		{
			throw new ArgumentNullException(StringDecoder.GetString(28900072), StringDecoder.GetString(28900427));
		}
		if (offset < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28900093), StringDecoder.GetString(28900470));
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.GetString(28900102), StringDecoder.GetString(28900470));
		}
		if (buffer.Length - offset < count)
		{
			throw new ArgumentException(StringDecoder.GetString(28901216));
		}
		// A negative sum means that _position + count overflowed int.
		int end = _position + count;
		if (end < 0)
		{
			throw new IOException(StringDecoder.GetString(28900690));
		}
		if (end > _length)
		{
			// When the position was moved past the end, the gap from the old length is zeroed
			// before writing, unless reallocation already supplied zeros. For example, with length
			// 10 and position 14, writing 3 bytes clears bytes 10 to 16, writes bytes 14 to 16,
			// and sets length 17.
			bool clearGap = _position > _length;
			if (end > _capacity)
			{
				bool reallocated = EnsureCapacity(end);
				if (reallocated)
				{
					clearGap = false;
				}
			}
			if (clearGap)
			{
				Array.Clear(_buffer, _length, end - _length);
			}
			_length = end;
		}
		if (count <= 8)
		{
			int index = count;
			while (--index >= 0)
			{
				_buffer[_position + index] = buffer[offset + index];
			}
		}
		else
		{
			Buffer.BlockCopy(buffer, offset, _buffer, _position, count);
		}
		_position = end;
	}

	public void WriteByte(byte value)
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		if (!_writable)
		{
			throw new Exception(StringDecoder.GetString(28900026));
		}
		if (_position >= _length)
		{
			int newLength = _position + 1;
			bool clearGap = _position > _length;
			// EnsureCapacity grows only above _capacity, so a newLength equal to _capacity still
			// fits in the current array.
			if (newLength >= _capacity)
			{
				bool reallocated = EnsureCapacity(newLength);
				if (reallocated)
				{
					clearGap = false;
				}
			}
			if (clearGap)
			{
				Array.Clear(_buffer, _length, _position - _length);
			}
			_length = newLength;
		}
		_buffer[_position++] = value;
	}

	public void WriteTo(Stream stream)
	{
		if (!_isOpen)
		{
			throw new Exception(StringDecoder.GetString(28900767));
		}
		if (stream == null)
		{
			throw new ArgumentNullException(StringDecoder.GetString(28900107), StringDecoder.GetString(28900124));
		}
		// Writes origin through length to the target stream without moving this stream's position.
		stream.Write(_buffer, _origin, _length - _origin);
	}
}

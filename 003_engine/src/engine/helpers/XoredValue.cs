/*
 * Stores numbers and strings only in the form returned by EncryptionHelper.ProcessXor. Each setter
 * passes the new value through ProcessXor before storing it, and each getter passes the stored
 * value through ProcessXor again before returning it.
 */
using engine.helpers;

namespace engine.helpers
{
	public abstract class XoredValue<T> 
	{
		/// <summary>
		/// Holds only the value as ProcessXor returned it, never the value given to the setter.
		/// </summary>
		protected T _value;
		public abstract T Value { get; set; }
	}

	public sealed class XoredInt : XoredValue<int>
	{
		public XoredInt() 
		{ 
			// Setting zero through Value stores the processed zero rather than the field's
			// default.
			Value = 0;
		}
	
		public XoredInt(int value)
		{
			Value = value;
		}

		public override int Value 
		{
			get { return EncryptionHelper.ProcessXor(_value); }
			set { _value = EncryptionHelper.ProcessXor(value); }
		}
	}

	public sealed class XoredLong : XoredValue<long>
	{
		/// <summary>
		/// This class and XoredDouble and XoredString have no constructor, so before the first set
		/// _value is the type's default, and reading Value returns ProcessXor of that default.
		/// </summary>
		public override long Value 
		{
			get { return EncryptionHelper.ProcessXor (_value); }
			set { _value = EncryptionHelper.ProcessXor (value);}
		}
	}

	public sealed class XoredDouble : XoredValue<double> 
	{
		public override double Value 
		{
			get { return EncryptionHelper.ProcessXor(_value); }
			set { _value = EncryptionHelper.ProcessXor(value);}
		}
	}

	public sealed class XoredString : XoredValue<string> 
	{
		public override string Value 
		{
			get { return EncryptionHelper.ProcessXor(_value); }
			set { _value = EncryptionHelper.ProcessXor (value); }
		}
	}

	public sealed class XoredFloat : XoredValue<float>
	{
		public XoredFloat() { Value = 0; }

		public XoredFloat(float value)
		{
			Value = value;
		}

		public override float Value 
		{
			get { return EncryptionHelper.ProcessXor(_value); }
			set { _value = EncryptionHelper.ProcessXor(value); }
		}
	}
}

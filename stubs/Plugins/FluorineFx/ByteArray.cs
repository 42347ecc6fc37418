// Replacement for FluorineFx's AMF3 ByteArray (FluorineFx.AMF3.ByteArray): a byte buffer that
// reads and writes AMF3-encoded values (Adobe "Action Message Format -- AMF 3" specification),
// with the string, object and traits reference tables. Each top-level ReadObject/WriteObject call
// is its own reference context, as with ActionScript's ByteArray.readObject/writeObject.
// Only the members the game client (and the game-server stand-in) use are provided.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace FluorineFx.AMF3
{
    /// <summary>
    /// A buffer of AMF3 data. <see cref="ReadObject"/> decodes one value at <see cref="Position"/>;
    /// <see cref="WriteObject"/> encodes one value there. Decoded objects come back as
    /// Dictionary&lt;string,object&gt; (typed ones carry their class name under "_explicitType"),
    /// arrays as object[] (or Dictionary&lt;string,object&gt; when they have associative keys),
    /// integers as int, doubles as double, dates as UTC DateTime, byte arrays as byte[].
    /// </summary>
    public class ByteArray
    {
        /// <summary>Key under which a typed object's class name is kept in its dictionary.</summary>
        private const string ExplicitTypeKey = "_explicitType";

        // AMF3 type markers.
        private const byte MarkerUndefined = 0x00;
        private const byte MarkerNull = 0x01;
        private const byte MarkerFalse = 0x02;
        private const byte MarkerTrue = 0x03;
        private const byte MarkerInteger = 0x04;
        private const byte MarkerDouble = 0x05;
        private const byte MarkerString = 0x06;
        private const byte MarkerXmlDocument = 0x07;
        private const byte MarkerDate = 0x08;
        private const byte MarkerArray = 0x09;
        private const byte MarkerObject = 0x0A;
        private const byte MarkerXml = 0x0B;
        private const byte MarkerByteArray = 0x0C;
        private const byte MarkerVectorInt = 0x0D;
        private const byte MarkerVectorUInt = 0x0E;
        private const byte MarkerVectorDouble = 0x0F;
        private const byte MarkerVectorObject = 0x10;
        private const byte MarkerDictionary = 0x11;

        private const int MinInt29 = -(1 << 28);
        private const int MaxInt29 = (1 << 28) - 1;
        private const int MaxU29 = (1 << 29) - 1;

        private static readonly UTF8Encoding Utf8 = new UTF8Encoding(false, false);
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly MemoryStream _stream;

        /// <summary>An empty, growable buffer, for writing.</summary>
        public ByteArray()
        {
            _stream = new MemoryStream();
        }

        /// <summary>A buffer over <paramref name="stream"/> itself (not a copy), at its current position.</summary>
        public ByteArray(MemoryStream stream)
        {
            _stream = stream ?? throw new ArgumentNullException(nameof(stream));
        }

        /// <summary>Read/write offset, in bytes from the start of the buffer.</summary>
        public uint Position
        {
            get { return (uint)_stream.Position; }
            set { _stream.Position = value; }
        }

        /// <summary>All bytes in the buffer (regardless of <see cref="Position"/>).</summary>
        public byte[] ToArray()
        {
            return _stream.ToArray();
        }

        /// <summary>Decodes one AMF3 value at <see cref="Position"/> and moves past it.</summary>
        /// <exception cref="EndOfStreamException">The data ends inside the value.</exception>
        /// <exception cref="FormatException">An unknown marker or an invalid reference.</exception>
        /// <exception cref="NotSupportedException">An externalizable object.</exception>
        public object ReadObject()
        {
            return new Reader(_stream).ReadValue();
        }

        /// <summary>Encodes <paramref name="value"/> as one AMF3 value at <see cref="Position"/>.</summary>
        /// <exception cref="NotSupportedException">A value that cannot be encoded (e.g. a pointer).</exception>
        public void WriteObject(object value)
        {
            new Writer(_stream).WriteValue(value);
        }

        // ------------------------------------------------------------------------------------
        // Reading
        // ------------------------------------------------------------------------------------

        private sealed class Traits
        {
            public string ClassName;
            public string[] Members;
            public bool Dynamic;
            public bool Externalizable;
        }

        private sealed class Reader
        {
            private readonly Stream _in;
            private readonly List<string> _strings = new List<string>();
            private readonly List<object> _objects = new List<object>();
            private readonly List<Traits> _traits = new List<Traits>();

            public Reader(Stream input)
            {
                _in = input;
            }

            private long Remaining
            {
                get { return Math.Max(0L, _in.Length - _in.Position); }
            }

            private byte ReadByte()
            {
                int b = _in.ReadByte();
                if (b < 0) throw new EndOfStreamException("AMF3 data ended unexpectedly.");
                return (byte)b;
            }

            private byte[] ReadBytes(int count)
            {
                if (count > Remaining) throw new EndOfStreamException("AMF3 data ended unexpectedly.");
                byte[] data = new byte[count];
                int done = 0;
                while (done < count)
                {
                    int n = _in.Read(data, done, count - done);
                    if (n <= 0) throw new EndOfStreamException("AMF3 data ended unexpectedly.");
                    done += n;
                }
                return data;
            }

            /// <summary>Variable-length unsigned 29-bit integer.</summary>
            private int ReadU29()
            {
                int result = 0;
                for (int i = 0; i < 3; i++)
                {
                    byte b = ReadByte();
                    if ((b & 0x80) == 0) return (result << 7) | b;
                    result = (result << 7) | (b & 0x7F);
                }
                return (result << 8) | ReadByte();
            }

            private int ReadInt29()
            {
                int v = ReadU29();
                if ((v & 0x10000000) != 0) v -= 0x20000000;
                return v;
            }

            private double ReadDouble()
            {
                byte[] b = ReadBytes(8);
                if (BitConverter.IsLittleEndian) Array.Reverse(b);
                return BitConverter.ToDouble(b, 0);
            }

            private int ReadInt32BigEndian()
            {
                byte[] b = ReadBytes(4);
                return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
            }

            /// <summary>Count of items that must each take at least one byte; guards allocation.</summary>
            private int CheckCount(int count, int minBytesEach)
            {
                if ((long)count * minBytesEach > Remaining)
                    throw new EndOfStreamException("AMF3 data ended unexpectedly.");
                return count;
            }

            private object ObjectReference(int index)
            {
                if (index < 0 || index >= _objects.Count)
                    throw new FormatException("AMF3 object reference " + index + " is out of range.");
                return _objects[index];
            }

            /// <summary>UTF-8-vr: string with reference table; the empty string is never stored.</summary>
            private string ReadString()
            {
                int header = ReadU29();
                if ((header & 1) == 0)
                {
                    int index = header >> 1;
                    if (index >= _strings.Count)
                        throw new FormatException("AMF3 string reference " + index + " is out of range.");
                    return _strings[index];
                }
                int length = header >> 1;
                if (length == 0) return string.Empty;
                string s = Utf8.GetString(ReadBytes(length));
                _strings.Add(s);
                return s;
            }

            public object ReadValue()
            {
                byte marker = ReadByte();
                switch (marker)
                {
                    case MarkerUndefined:
                    case MarkerNull:
                        return null;
                    case MarkerFalse:
                        return false;
                    case MarkerTrue:
                        return true;
                    case MarkerInteger:
                        return ReadInt29();
                    case MarkerDouble:
                        return ReadDouble();
                    case MarkerString:
                        return ReadString();
                    case MarkerXmlDocument:
                    case MarkerXml:
                        return ReadXml();
                    case MarkerDate:
                        return ReadDate();
                    case MarkerArray:
                        return ReadArray();
                    case MarkerObject:
                        return ReadAmfObject();
                    case MarkerByteArray:
                        return ReadByteArray();
                    case MarkerVectorInt:
                        return ReadVector(4, false, ReadInt32BigEndian);
                    case MarkerVectorUInt:
                        return ReadVector(4, false, () => unchecked((uint)ReadInt32BigEndian()));
                    case MarkerVectorDouble:
                        return ReadVector(8, false, ReadDouble);
                    case MarkerVectorObject:
                        return ReadVector(1, true, ReadValue);
                    case MarkerDictionary:
                        return ReadDictionary();
                    default:
                        throw new FormatException("Unknown AMF3 type marker 0x" + marker.ToString("X2") +
                                                  " at offset " + (_in.Position - 1) + ".");
                }
            }

            private object ReadXml()
            {
                int header = ReadU29();
                if ((header & 1) == 0) return ObjectReference(header >> 1);
                string xml = Utf8.GetString(ReadBytes(header >> 1));
                _objects.Add(xml);
                return xml;
            }

            private object ReadDate()
            {
                int header = ReadU29();
                if ((header & 1) == 0) return ObjectReference(header >> 1);
                double ms = ReadDouble();
                if (double.IsNaN(ms) || double.IsInfinity(ms))
                    throw new FormatException("AMF3 date is not a finite number of milliseconds.");
                double ticks = Math.Round(ms * TimeSpan.TicksPerMillisecond);
                double total = Epoch.Ticks + ticks;
                if (total < DateTime.MinValue.Ticks || total > DateTime.MaxValue.Ticks)
                    throw new FormatException("AMF3 date " + ms + " ms is out of the DateTime range.");
                DateTime date = new DateTime(Epoch.Ticks + (long)ticks, DateTimeKind.Utc);
                _objects.Add(date);
                return date;
            }

            private object ReadArray()
            {
                int header = ReadU29();
                if ((header & 1) == 0) return ObjectReference(header >> 1);
                int denseCount = CheckCount(header >> 1, 1);
                int slot = _objects.Count;
                _objects.Add(null);

                string key = ReadString();
                if (key.Length == 0)
                {
                    object[] dense = new object[denseCount];
                    _objects[slot] = dense;
                    for (int i = 0; i < denseCount; i++) dense[i] = ReadValue();
                    return dense;
                }

                Dictionary<string, object> mixed = new Dictionary<string, object>();
                _objects[slot] = mixed;
                while (key.Length != 0)
                {
                    mixed[key] = ReadValue();
                    key = ReadString();
                }
                for (int i = 0; i < denseCount; i++)
                    mixed[i.ToString(System.Globalization.CultureInfo.InvariantCulture)] = ReadValue();
                return mixed;
            }

            private Traits ReadTraits(int header)
            {
                if ((header & 2) == 0)
                {
                    int index = header >> 2;
                    if (index >= _traits.Count)
                        throw new FormatException("AMF3 traits reference " + index + " is out of range.");
                    return _traits[index];
                }
                Traits traits = new Traits
                {
                    Externalizable = (header & 4) != 0,
                    Dynamic = (header & 8) != 0,
                };
                int sealedCount = CheckCount(header >> 4, 1);
                traits.ClassName = ReadString();
                traits.Members = new string[sealedCount];
                for (int i = 0; i < sealedCount; i++) traits.Members[i] = ReadString();
                _traits.Add(traits);
                return traits;
            }

            private object ReadAmfObject()
            {
                int header = ReadU29();
                if ((header & 1) == 0) return ObjectReference(header >> 1);
                Traits traits = ReadTraits(header);
                // An externalizable object throws NotSupportedException in this stub, unlike
                // FluorineFx, which reads one by creating the IExternalizable type registered for
                // its class name and letting that type read its own data.
                if (traits.Externalizable)
                    throw new NotSupportedException("AMF3 externalizable object of class '" + traits.ClassName +
                                                    "' cannot be read: its custom encoding is unknown.");

                Dictionary<string, object> obj = new Dictionary<string, object>();
                _objects.Add(obj);
                // Typed objects come back here as a plain Dictionary, with the class name kept
                // under a key. FluorineFx instead builds the .NET type registered for the class
                // name, or an ASObject that keeps the name in its TypeName.
                if (!string.IsNullOrEmpty(traits.ClassName)) obj[ExplicitTypeKey] = traits.ClassName;
                foreach (string member in traits.Members) obj[member] = ReadValue();
                if (traits.Dynamic)
                {
                    for (string key = ReadString(); key.Length != 0; key = ReadString())
                        obj[key] = ReadValue();
                }
                return obj;
            }

            private object ReadByteArray()
            {
                int header = ReadU29();
                if ((header & 1) == 0) return ObjectReference(header >> 1);
                byte[] data = ReadBytes(header >> 1);
                _objects.Add(data);
                return data;
            }

            /// <summary>
            /// A vector of count items read by readItem, each taking at least minBytesEach bytes; an
            /// object vector (typed) names its element type first ("*" or a class name; not needed here).
            /// </summary>
            private object ReadVector<T>(int minBytesEach, bool typed, Func<T> readItem)
            {
                int header = ReadU29();
                if ((header & 1) == 0) return ObjectReference(header >> 1);
                int count = header >> 1;
                ReadByte(); // fixed-length flag
                if (typed) ReadString();
                CheckCount(count, minBytesEach);
                T[] v = new T[count];
                _objects.Add(v);
                for (int i = 0; i < count; i++) v[i] = readItem();
                return v;
            }

            private object ReadDictionary()
            {
                int header = ReadU29();
                if ((header & 1) == 0) return ObjectReference(header >> 1);
                int count = CheckCount(header >> 1, 2);
                ReadByte(); // weak-keys flag
                Dictionary<object, object> dict = new Dictionary<object, object>();
                _objects.Add(dict);
                for (int i = 0; i < count; i++)
                {
                    object key = ReadValue();
                    object value = ReadValue();
                    if (key == null)
                        throw new FormatException("AMF3 dictionary has a null or undefined key.");
                    dict[key] = value;
                }
                return dict;
            }
        }

        // ------------------------------------------------------------------------------------
        // Writing
        // ------------------------------------------------------------------------------------

        private sealed class Writer
        {
            private readonly Stream _out;
            private readonly Dictionary<string, int> _strings = new Dictionary<string, int>(StringComparer.Ordinal);
            private readonly Dictionary<object, int> _objects = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
            private readonly Dictionary<string, int> _traits = new Dictionary<string, int>(StringComparer.Ordinal);
            private int _objectCount;

            public Writer(Stream output)
            {
                _out = output;
            }

            private void WriteByte(byte b)
            {
                _out.WriteByte(b);
            }

            private void WriteU29(int value)
            {
                if (value < 0 || value > MaxU29)
                    throw new NotSupportedException("Value " + value + " does not fit an AMF3 29-bit integer.");
                if (value < 0x80)
                {
                    WriteByte((byte)value);
                }
                else if (value < 0x4000)
                {
                    WriteByte((byte)(((value >> 7) & 0x7F) | 0x80));
                    WriteByte((byte)(value & 0x7F));
                }
                else if (value < 0x200000)
                {
                    WriteByte((byte)(((value >> 14) & 0x7F) | 0x80));
                    WriteByte((byte)(((value >> 7) & 0x7F) | 0x80));
                    WriteByte((byte)(value & 0x7F));
                }
                else
                {
                    WriteByte((byte)(((value >> 22) & 0x7F) | 0x80));
                    WriteByte((byte)(((value >> 15) & 0x7F) | 0x80));
                    WriteByte((byte)(((value >> 8) & 0x7F) | 0x80));
                    WriteByte((byte)(value & 0xFF));
                }
            }

            /// <summary>U29 header for an inline value of the given length/count (low bit 1).</summary>
            private void WriteInlineHeader(long length)
            {
                if (length > (MaxU29 >> 1))
                    throw new NotSupportedException("Length " + length + " is too large for AMF3.");
                WriteU29((int)(length << 1) | 1);
            }

            private void WriteDoubleBits(double value)
            {
                byte[] b = BitConverter.GetBytes(value);
                if (BitConverter.IsLittleEndian) Array.Reverse(b);
                _out.Write(b, 0, 8);
            }

            private void WriteString(string s)
            {
                if (s.Length == 0)
                {
                    WriteByte(0x01);
                    return;
                }
                int index;
                if (_strings.TryGetValue(s, out index))
                {
                    WriteU29(index << 1);
                    return;
                }
                byte[] bytes = Utf8.GetBytes(s);
                WriteInlineHeader(bytes.Length);
                _out.Write(bytes, 0, bytes.Length);
                _strings[s] = _strings.Count;
            }

            /// <summary>
            /// Writes an object reference and returns true when <paramref name="obj"/> was written
            /// before; otherwise gives it the next reference index and returns false.
            /// </summary>
            private bool TryWriteReference(object obj)
            {
                int index;
                if (_objects.TryGetValue(obj, out index))
                {
                    WriteU29(index << 1);
                    return true;
                }
                _objects[obj] = _objectCount++;
                return false;
            }

            public void WriteValue(object value)
            {
                if (value == null || value is DBNull)
                {
                    WriteByte(MarkerNull);
                    return;
                }
                switch (value)
                {
                    case bool b:
                        WriteByte(b ? MarkerTrue : MarkerFalse);
                        return;
                    case int i:
                        WriteIntegral(i);
                        return;
                    case short sh:
                        WriteIntegral(sh);
                        return;
                    case byte by:
                        WriteIntegral(by);
                        return;
                    case sbyte sb:
                        WriteIntegral(sb);
                        return;
                    case ushort us:
                        WriteIntegral(us);
                        return;
                    case uint ui:
                        WriteIntegral(ui);
                        return;
                    case long l:
                        WriteNumber(l);
                        return;
                    case ulong ul:
                        WriteNumber(ul);
                        return;
                    case float f:
                        WriteNumber(f);
                        return;
                    case double d:
                        WriteNumber(d);
                        return;
                    case decimal m:
                        WriteNumber((double)m);
                        return;
                    case string s:
                        WriteByte(MarkerString);
                        WriteString(s);
                        return;
                    case char c:
                        WriteByte(MarkerString);
                        WriteString(c.ToString());
                        return;
                    case Enum e:
                        WriteEnum(e);
                        return;
                    case DateTime dt:
                        WriteDate(value, dt);
                        return;
                    case DateTimeOffset dto:
                        WriteDate(value, dto.UtcDateTime);
                        return;
                    case byte[] bytes:
                        WriteByteArray(bytes);
                        return;
                }

                IDictionary<string, object> stringDict = value as IDictionary<string, object>;
                if (stringDict != null)
                {
                    WriteDictionaryAsObject(value, stringDict);
                    return;
                }
                IDictionary dict = value as IDictionary;
                if (dict != null)
                {
                    if (HasStringKeys(value.GetType(), dict))
                        WriteDictionaryAsObject(value, ToPairs(dict));
                    else
                        WriteAmfDictionary(dict);
                    return;
                }
                IList list = value as IList;
                if (list != null)
                {
                    WriteDenseArray(value, list);
                    return;
                }
                IEnumerable sequence = value as IEnumerable;
                if (sequence != null)
                {
                    WriteDenseArray(value, Materialize(sequence));
                    return;
                }
                WritePlainObject(value);
            }

            private void WriteIntegral(long v)
            {
                if (v >= MinInt29 && v <= MaxInt29)
                {
                    WriteByte(MarkerInteger);
                    WriteU29((int)v & MaxU29);
                }
                else
                {
                    WriteNumber(v);
                }
            }

            private void WriteNumber(double d)
            {
                WriteByte(MarkerDouble);
                WriteDoubleBits(d);
            }

            private void WriteEnum(Enum e)
            {
                Type underlying = Enum.GetUnderlyingType(e.GetType());
                if (underlying == typeof(ulong))
                    WriteNumber(Convert.ToUInt64(e, System.Globalization.CultureInfo.InvariantCulture));
                else
                    WriteIntegral(Convert.ToInt64(e, System.Globalization.CultureInfo.InvariantCulture));
            }

            private void WriteDate(object boxed, DateTime dt)
            {
                WriteByte(MarkerDate);
                if (TryWriteReference(boxed)) return;
                WriteByte(0x01);
                DateTime utc = dt.Kind == DateTimeKind.Local ? dt.ToUniversalTime() : dt;
                WriteDoubleBits((double)(utc.Ticks - Epoch.Ticks) / TimeSpan.TicksPerMillisecond);
            }

            private void WriteByteArray(byte[] bytes)
            {
                WriteByte(MarkerByteArray);
                if (TryWriteReference(bytes)) return;
                WriteInlineHeader(bytes.Length);
                _out.Write(bytes, 0, bytes.Length);
            }

            private void WriteDenseArray(object identity, IList items)
            {
                WriteByte(MarkerArray);
                if (TryWriteReference(identity)) return;
                WriteInlineHeader(items.Count);
                WriteByte(0x01); // no associative members
                foreach (object item in items) WriteValue(item);
            }

            private void WriteAmfDictionary(IDictionary dict)
            {
                WriteByte(MarkerDictionary);
                if (TryWriteReference(dict)) return;
                WriteInlineHeader(dict.Count);
                WriteByte(0x00); // strong keys
                foreach (DictionaryEntry entry in dict)
                {
                    WriteValue(entry.Key);
                    WriteValue(entry.Value);
                }
            }

            /// <summary>
            /// A dictionary becomes an AMF3 object. With a non-empty "_explicitType" string it is a
            /// typed object of that class whose other keys are sealed members (in order); otherwise
            /// an anonymous dynamic object.
            /// </summary>
            private void WriteDictionaryAsObject(object identity, IEnumerable<KeyValuePair<string, object>> pairs)
            {
                WriteByte(MarkerObject);
                if (TryWriteReference(identity)) return;

                List<KeyValuePair<string, object>> members = new List<KeyValuePair<string, object>>();
                string className = null;
                foreach (KeyValuePair<string, object> pair in pairs)
                {
                    if (pair.Key == ExplicitTypeKey && pair.Value is string name)
                        className = name;
                    else
                        members.Add(pair);
                }

                if (!string.IsNullOrEmpty(className))
                {
                    WriteTypedObject(className, members);
                    return;
                }

                // Anonymous dynamic object. An empty key cannot be a dynamic member (it would end the
                // list), so when there is one, the keys up to and including it go out as sealed
                // members of the anonymous traits, which keeps every key and their order.
                int sealedCount = members.FindIndex(pair => pair.Key.Length == 0) + 1;
                List<string> sealedNames = new List<string>(sealedCount);
                for (int i = 0; i < sealedCount; i++) sealedNames.Add(members[i].Key);
                WriteTraits(string.Empty, sealedNames, true);
                for (int i = 0; i < sealedCount; i++) WriteValue(members[i].Value);
                for (int i = sealedCount; i < members.Count; i++)
                {
                    WriteString(members[i].Key);
                    WriteValue(members[i].Value);
                }
                WriteByte(0x01); // end of dynamic members
            }

            private void WriteTypedObject(string className, List<KeyValuePair<string, object>> members)
            {
                List<string> names = new List<string>(members.Count);
                foreach (KeyValuePair<string, object> pair in members) names.Add(pair.Key);
                WriteTraits(className, names, false);
                foreach (KeyValuePair<string, object> pair in members) WriteValue(pair.Value);
            }

            private void WritePlainObject(object value)
            {
                Type type = value.GetType();
                if (type.IsPointer || value is Delegate || value is IntPtr || value is UIntPtr)
                    throw new NotSupportedException("Cannot write a value of type " + type.FullName + " as AMF3.");

                WriteByte(MarkerObject);
                if (TryWriteReference(value)) return;

                List<KeyValuePair<string, object>> members = new List<KeyValuePair<string, object>>();
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!p.CanRead || p.GetIndexParameters().Length != 0 || p.GetGetMethod() == null) continue;
                    members.Add(new KeyValuePair<string, object>(p.Name, p.GetValue(value, null)));
                }
                // Compiler-generated anonymous types have no usable class name.
                bool anonymous = type.Name.StartsWith("<>", StringComparison.Ordinal) &&
                                 type.IsDefined(typeof(CompilerGeneratedAttribute), false);
                WriteTypedObject(anonymous ? string.Empty : type.Name, members);
            }

            private void WriteTraits(string className, List<string> sealedNames, bool dynamic)
            {
                string key = (dynamic ? "D" : "S") + className + "\u0000" + string.Join("\u0000", sealedNames) +
                             "\u0000" + sealedNames.Count;
                int index;
                if (_traits.TryGetValue(key, out index))
                {
                    WriteU29((index << 2) | 0x01);
                    return;
                }
                if (sealedNames.Count > (MaxU29 >> 4))
                    throw new NotSupportedException("Too many members for an AMF3 object.");
                WriteU29((sealedNames.Count << 4) | (dynamic ? 0x08 : 0x00) | 0x03);
                WriteString(className);
                foreach (string name in sealedNames) WriteString(name);
                _traits[key] = _traits.Count;
            }

            private static bool HasStringKeys(Type type, IDictionary dict)
            {
                foreach (Type iface in type.GetInterfaces())
                {
                    if (!iface.IsGenericType) continue;
                    Type def = iface.GetGenericTypeDefinition();
                    if (def == typeof(IDictionary<,>) || def == typeof(IReadOnlyDictionary<,>))
                        return iface.GetGenericArguments()[0] == typeof(string);
                }
                // Non-generic dictionary (e.g. Hashtable): an object when every key is a string.
                foreach (object key in dict.Keys)
                {
                    if (!(key is string)) return false;
                }
                return true;
            }

            private static IEnumerable<KeyValuePair<string, object>> ToPairs(IDictionary dict)
            {
                foreach (DictionaryEntry entry in dict)
                    yield return new KeyValuePair<string, object>((string)entry.Key, entry.Value);
            }

            private static IList Materialize(IEnumerable sequence)
            {
                List<object> items = new List<object>();
                foreach (object item in sequence) items.Add(item);
                return items;
            }
        }
    }
}

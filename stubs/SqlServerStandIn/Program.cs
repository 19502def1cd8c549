// Stand-in for SQL Server (a stub, not the real server): it speaks the TDS 7.4 protocol of
// System.Data.SqlClient on 127.0.0.1 (port 1433, or STANDIN_PORT) and hands every request on
// to PostgreSQL (connection string in STANDIN_PG; the database is the one named at login, in
// lower case). Logins, SQL and Windows (SSPI) alike, are accepted without checking: it is a
// sign-in stand-in too. `exec Name args` batches and RPC calls run the PostgreSQL function of
// that name (db/ holds the project's procedures written for PostgreSQL); other text runs as it
// is. A function returning refcursors gives one result set a cursor. Each failed request is
// logged and answered with a TDS error, so SqlClient raises SqlException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
	public class Program
	{
		public static void Main(string[] args)
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			string port = Environment.GetEnvironmentVariable("STANDIN_PORT");
			string pg = Environment.GetEnvironmentVariable("STANDIN_PG");
			if (pg == null || pg == "")
			{
				pg = "Host=127.0.0.1;Username=postgres";
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, port == null || port == "" ? 1433 : int.Parse(port));
			listener.Start();
			Console.WriteLine("SqlServerStandIn listening on " + listener.LocalEndpoint);
			while (true)
			{
				Session session = new Session(listener.AcceptTcpClient(), pg);
				Thread thread = new Thread(session.Run);
				thread.IsBackground = true;
				thread.Start();
			}
		}
	}

	/// <summary>
	/// One result set as PostgreSQL gave it.
	/// </summary>
	public class ResultSet
	{
		public List<string> Names = new List<string>();
		public List<Type> Types = new List<Type>();
		public List<object[]> Rows = new List<object[]>();
	}

	/// <summary>
	/// One client connection: reads TDS messages, answers them through one PostgreSQL connection.
	/// </summary>
	public class Session
	{
		private static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };  // LCID 0x0804
		private static readonly Regex Exec = new Regex(@"^\s*exec(ute)?\s+([\w\.\[\]]+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static long lastDescriptor;

		private TcpClient client;
		private NetworkStream stream;
		private string pgBase;
		private NpgsqlConnection pg;
		private NpgsqlTransaction clientTran;
		private byte[] descriptor = new byte[8];
		private byte packetId;

		public Session(TcpClient client, string pgBase)
		{
			this.client = client;
			this.pgBase = pgBase;
		}

		public void Run()
		{
			try
			{
				stream = client.GetStream();
				byte type;
				byte[] body;
				while ((body = ReadMessage(out type)) != null)
				{
					MemoryStream reply = new MemoryStream();
					BinaryWriter w = new BinaryWriter(reply, Encoding.Unicode);
					switch (type)
					{
						case 0x12: PreLogin(w); break;
						case 0x10: Login(body, w); break;
						case 0x01: Batch(body, w); break;
						case 0x03: Rpc(body, w); break;
						case 0x0E: TransactionManager(body, w); break;
						case 0x06: Done(w, 0xFD, 0x20, 0, 0); break;
						default: throw new InvalidDataException("TDS message type " + type + " is not handled");
					}
					Send(reply.ToArray());
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("SqlServerStandIn: connection ended: " + e.Message);
			}
			finally
			{
				if (pg != null)
				{
					pg.Dispose();
				}
				client.Close();
			}
		}

		#region Packets
		private void ReadFull(byte[] buffer, int count)
		{
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n == 0)
				{
					throw new EndOfStreamException("client closed the connection");
				}
				read += n;
			}
		}

		private byte[] ReadMessage(out byte type)
		{
			MemoryStream message = new MemoryStream();
			byte[] header = new byte[8];
			type = 0;
			while (true)
			{
				try
				{
					ReadFull(header, 8);
				}
				catch (EndOfStreamException)
				{
					if (message.Length == 0)
					{
						return null;
					}
					throw;
				}
				type = header[0];
				byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
				ReadFull(data, data.Length);
				message.Write(data, 0, data.Length);
				if ((header[1] & 0x01) != 0)
				{
					return message.ToArray();
				}
			}
		}

		private void Send(byte[] data)
		{
			int offset = 0;
			do
			{
				int n = Math.Min(4096 - 8, data.Length - offset);
				byte[] packet = new byte[n + 8];
				packet[0] = 0x04;
				packet[1] = (byte)(offset + n == data.Length ? 0x01 : 0x00);
				packet[2] = (byte)((n + 8) >> 8);
				packet[3] = (byte)(n + 8);
				packet[6] = ++packetId;
				Array.Copy(data, offset, packet, 8, n);
				stream.Write(packet, 0, packet.Length);
				offset += n;
			} while (offset < data.Length);
		}
		#endregion

		#region Tokens
		private static void BVarchar(BinaryWriter w, string s)
		{
			w.Write((byte)s.Length);
			w.Write(Encoding.Unicode.GetBytes(s));
		}

		private static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
		{
			w.Write((byte)0xE3);
			w.Write((ushort)(3 + newValue.Length + oldValue.Length));
			w.Write(type);
			w.Write((byte)newValue.Length);
			w.Write(newValue);
			w.Write((byte)oldValue.Length);
			w.Write(oldValue);
		}

		private static void EnvChangeString(BinaryWriter w, byte type, string newValue, string oldValue)
		{
			w.Write((byte)0xE3);
			w.Write((ushort)(3 + 2 * newValue.Length + 2 * oldValue.Length));
			w.Write(type);
			BVarchar(w, newValue);
			BVarchar(w, oldValue);
		}

		private static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
		{
			w.Write(token);
			w.Write(status);
			w.Write(command);
			w.Write(count);
		}

		/// <summary>
		/// Every failure goes out with the same fixed error number, state and severity. SQL Server,
		/// unlike this stub, sends a number that identifies the error.
		/// </summary>
		private static void Error(BinaryWriter w, string message)
		{
			MemoryStream token = new MemoryStream();
			BinaryWriter t = new BinaryWriter(token, Encoding.Unicode);
			t.Write(50000);
			t.Write((byte)1);
			t.Write((byte)16);
			t.Write((ushort)message.Length);
			t.Write(Encoding.Unicode.GetBytes(message));
			BVarchar(t, "SqlServerStandIn");
			BVarchar(t, "");
			t.Write(1);
			w.Write((byte)0xAA);
			w.Write((ushort)token.Length);
			w.Write(token.ToArray());
			Done(w, 0xFD, 0x02, 0, 0);
		}

		private static void Results(BinaryWriter w, List<ResultSet> sets, bool rpc)
		{
			long total = 0;
			for (int s = 0; s < sets.Count; s++)
			{
				ResultSet set = sets[s];
				w.Write((byte)0x81);
				w.Write((ushort)set.Names.Count);
				for (int i = 0; i < set.Names.Count; i++)
				{
					w.Write(0);
					w.Write((ushort)0x0001);
					Type t = set.Types[i];
					// A short column is sent as a 4-byte integer, so SqlClient reads it as int.
					// SQL Server sends smallint as a 2-byte value, which SqlClient reads as short.
					if (t == typeof(int) || t == typeof(short) || t == typeof(long))
					{
						w.Write((byte)0x26);
						w.Write((byte)(t == typeof(long) ? 8 : 4));
					}
					else if (t == typeof(bool))
					{
						w.Write((byte)0x68);
						w.Write((byte)1);
					}
					else if (t == typeof(decimal) || t == typeof(double) || t == typeof(float))
					{
						w.Write((byte)0x6D);
						w.Write((byte)8);
					}
					else
					{
						// Every other column type, dates included, is sent as Unicode text with
						// one fixed collation. SQL Server sends each column in its own type.
						w.Write((byte)0xE7);
						w.Write((ushort)8000);
						w.Write(Collation);
					}
					BVarchar(w, set.Names[i]);
				}
				foreach (object[] row in set.Rows)
				{
					w.Write((byte)0xD1);
					for (int i = 0; i < row.Length; i++)
					{
						Type t = set.Types[i];
						object v = row[i];
						bool isNull = v == null || v is DBNull;
						if (t == typeof(int) || t == typeof(short) || t == typeof(long))
						{
							int size = t == typeof(long) ? 8 : 4;
							w.Write((byte)(isNull ? 0 : size));
							if (!isNull && size == 8) w.Write(Convert.ToInt64(v));
							if (!isNull && size == 4) w.Write(Convert.ToInt32(v));
						}
						else if (t == typeof(bool))
						{
							w.Write((byte)(isNull ? 0 : 1));
							if (!isNull) w.Write((byte)((bool)v ? 1 : 0));
						}
						else if (t == typeof(decimal) || t == typeof(double) || t == typeof(float))
						{
							w.Write((byte)(isNull ? 0 : 8));
							if (!isNull) w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture));
						}
						else if (isNull)
						{
							w.Write((ushort)0xFFFF);
						}
						else
						{
							// A DateTime becomes text to the second, so the client reads a string
							// with no fraction of a second. SQL Server sends a datetime column as
							// a datetime value.
							string text = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v, CultureInfo.InvariantCulture);
							byte[] bytes = Encoding.Unicode.GetBytes(text);
							w.Write((ushort)bytes.Length);
							w.Write(bytes);
						}
					}
				}
				total += set.Rows.Count;
				if (rpc)
				{
					Done(w, 0xFF, 0x11, 0xC1, set.Rows.Count);
				}
				else
				{
					Done(w, 0xFD, (ushort)(s < sets.Count - 1 ? 0x11 : 0x10), 0xC1, set.Rows.Count);
				}
			}
			// An RPC reply carries no return status and no output parameter values, so SqlClient
			// fills in no output or return-value parameters. SQL Server, unlike this stub, sends
			// both.
			if (rpc)
			{
				Done(w, 0xFE, 0x10, 0xC5, total);
			}
			else if (sets.Count == 0)
			{
				Done(w, 0xFD, 0x00, 0, 0);
			}
		}
		#endregion

		#region Requests
		private void PreLogin(BinaryWriter w)
		{
			byte[] options = {
				0x00, 0, 21, 0, 6,
				0x01, 0, 27, 0, 1,
				0x02, 0, 28, 0, 1,
				0x04, 0, 29, 0, 1,
				0xFF,
				15, 0, 0x07, 0xD0, 0, 0,
				0x02,
				0x00,
				0x00 };
			w.Write(options);
		}

		private void Login(byte[] body, BinaryWriter w)
		{
			int offset = BitConverter.ToUInt16(body, 68);
			int length = BitConverter.ToUInt16(body, 70);
			string database = Encoding.Unicode.GetString(body, offset, length * 2);
			pg = new NpgsqlConnection(pgBase + ";Database=" + database.ToLowerInvariant());
			pg.Open();
			EnvChangeString(w, 1, database, "master");
			EnvChange(w, 7, Collation, new byte[0]);
			MemoryStream ack = new MemoryStream();
			BinaryWriter a = new BinaryWriter(ack, Encoding.Unicode);
			a.Write((byte)1);
			a.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			BVarchar(a, "SqlServerStandIn");
			a.Write(new byte[] { 15, 0, 0, 0 });
			w.Write((byte)0xAD);
			w.Write((ushort)ack.Length);
			w.Write(ack.ToArray());
			// The packet size is always reported as 4096, whatever size the login asked for. SQL
			// Server, unlike this stub, honours the requested size.
			EnvChangeString(w, 4, "4096", "4096");
			Done(w, 0xFD, 0, 0, 0);
		}

		private void Batch(byte[] body, BinaryWriter w)
		{
			int start = BitConverter.ToInt32(body, 0);
			string text = Encoding.Unicode.GetString(body, start, body.Length - start);
			Match m = Exec.Match(text);
			string sql = text;
			if (m.Success)
			{
				sql = "SELECT * FROM " + FunctionName(m.Groups[2].Value) + "(" + m.Groups[3].Value + ")";
			}
			Execute(w, sql, new List<object>(), false);
		}

		private void Rpc(byte[] body, BinaryWriter w)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(body), Encoding.Unicode);
			r.ReadBytes(r.ReadInt32() - 4);
			int nameLength = r.ReadUInt16();
			if (nameLength == 0xFFFF)
			{
				Error(w, "SqlServerStandIn: RPC by procedure ID " + r.ReadUInt16() + " is not handled");
				return;
			}
			string name = Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
			r.ReadUInt16();
			StringBuilder sql = new StringBuilder("SELECT * FROM " + FunctionName(name) + "(");
			List<object> values = new List<object>();
			try
			{
				while (r.BaseStream.Position < r.BaseStream.Length)
				{
					string parameter = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
					byte status = r.ReadByte();
					object value = ReadValue(r);
					if ((status & 0x02) != 0)
					{
						continue;
					}
					values.Add(value);
					sql.Append(values.Count == 1 ? "" : ", ");
					sql.Append("\"" + parameter.TrimStart('@').ToLowerInvariant() + "\" => $" + values.Count);
				}
			}
			catch (Exception e)
			{
				Log(name, e);
				Error(w, e.Message);
				return;
			}
			sql.Append(")");
			Execute(w, sql.ToString(), values, true);
		}

		private void TransactionManager(byte[] body, BinaryWriter w)
		{
			int start = BitConverter.ToInt32(body, 0);
			int request = BitConverter.ToUInt16(body, start);
			try
			{
				// Any isolation level or name in the begin request is ignored, and PostgreSQL's
				// default isolation applies. SQL Server applies the isolation level the client
				// asked for.
				if (request == 5)
				{
					clientTran = pg.BeginTransaction();
					descriptor = BitConverter.GetBytes(Interlocked.Increment(ref lastDescriptor));
					EnvChange(w, 8, descriptor, new byte[0]);
				}
				else if (request == 7 || request == 8)
				{
					if (clientTran != null)
					{
						if (request == 7)
						{
							clientTran.Commit();
						}
						else
						{
							clientTran.Rollback();
						}
						clientTran = null;
					}
					EnvChange(w, (byte)(request == 7 ? 9 : 10), new byte[0], descriptor);
				}
				else
				{
					throw new InvalidDataException("transaction request " + request + " is not handled");
				}
				Done(w, 0xFD, 0, 0, 0);
			}
			catch (Exception e)
			{
				Log("transaction request " + request, e);
				Error(w, e.Message);
			}
		}
		#endregion

		#region PostgreSQL
		private static string FunctionName(string name)
		{
			string[] parts = name.Replace("[", "").Replace("]", "").Split('.');
			return "\"" + parts[parts.Length - 1].ToLowerInvariant() + "\"";
		}

		private static void Log(string request, Exception e)
		{
			Console.Error.WriteLine("SqlServerStandIn: failed: " + request + ": " + e.Message);
		}

		private void Execute(BinaryWriter w, string sql, List<object> values, bool rpc)
		{
			NpgsqlTransaction own = clientTran == null ? pg.BeginTransaction() : null;
			List<ResultSet> sets = new List<ResultSet>();
			try
			{
				List<string> cursors = new List<string>();
				using (NpgsqlCommand cmd = new NpgsqlCommand(sql, pg))
				{
					foreach (object v in values)
					{
						NpgsqlParameter p = new NpgsqlParameter();
						p.NpgsqlDbType = NpgsqlDbType.Unknown;
						p.Value = v == null ? (object)DBNull.Value : v;
						cmd.Parameters.Add(p);
					}
					using (NpgsqlDataReader reader = cmd.ExecuteReader())
					{
						do
						{
							if (reader.FieldCount == 1 && reader.GetDataTypeName(0) == "void")
							{
								while (reader.Read()) { }
							}
							else if (reader.FieldCount == 1 && reader.GetDataTypeName(0) == "refcursor")
							{
								while (reader.Read())
								{
									if (!reader.IsDBNull(0)) cursors.Add(reader.GetString(0));
								}
							}
							else if (reader.FieldCount > 0)
							{
								sets.Add(Read(reader));
							}
						} while (reader.NextResult());
					}
				}
				foreach (string cursor in cursors)
				{
					using (NpgsqlCommand fetch = new NpgsqlCommand("FETCH ALL FROM \"" + cursor.Replace("\"", "\"\"") + "\"", pg))
					using (NpgsqlDataReader reader = fetch.ExecuteReader())
					{
						sets.Add(Read(reader));
					}
				}
				if (own != null)
				{
					own.Commit();
				}
			}
			catch (Exception e)
			{
				if (own != null)
				{
					own.Rollback();
				}
				Log(sql, e);
				Error(w, e is PostgresException ? ((PostgresException)e).MessageText : e.Message);
				return;
			}
			Results(w, sets, rpc);
		}

		private static ResultSet Read(NpgsqlDataReader reader)
		{
			ResultSet set = new ResultSet();
			for (int i = 0; i < reader.FieldCount; i++)
			{
				set.Names.Add(reader.GetName(i));
				set.Types.Add(reader.GetFieldType(i));
			}
			while (reader.Read())
			{
				object[] row = new object[reader.FieldCount];
				reader.GetValues(row);
				set.Rows.Add(row);
			}
			return set;
		}

		private static object ReadValue(BinaryReader r)
		{
			byte type = r.ReadByte();
			switch (type)
			{
				case 0x26:
				case 0x68:
				case 0x6D:
				{
					r.ReadByte();
					int length = r.ReadByte();
					if (length == 0) return null;
					byte[] b = r.ReadBytes(length);
					if (type == 0x68) return b[0] != 0 ? "1" : "0";
					if (type == 0x6D) return length == 4 ? BitConverter.ToSingle(b, 0).ToString("R", CultureInfo.InvariantCulture) : BitConverter.ToDouble(b, 0).ToString("R", CultureInfo.InvariantCulture);
					if (length == 1) return b[0].ToString(CultureInfo.InvariantCulture);
					if (length == 2) return BitConverter.ToInt16(b, 0).ToString(CultureInfo.InvariantCulture);
					if (length == 4) return BitConverter.ToInt32(b, 0).ToString(CultureInfo.InvariantCulture);
					return BitConverter.ToInt64(b, 0).ToString(CultureInfo.InvariantCulture);
				}
				case 0x6A:
				case 0x6C:
				{
					r.ReadByte();
					r.ReadByte();
					int scale = r.ReadByte();
					int length = r.ReadByte();
					if (length == 0) return null;
					bool positive = r.ReadByte() == 1;
					byte[] magnitude = new byte[length];
					Array.Copy(r.ReadBytes(length - 1), magnitude, length - 1);
					string digits = new BigInteger(magnitude).ToString(CultureInfo.InvariantCulture).PadLeft(scale + 1, '0');
					string number = scale == 0 ? digits : digits.Substring(0, digits.Length - scale) + "." + digits.Substring(digits.Length - scale);
					return positive ? number : "-" + number;
				}
				case 0xA7:
				case 0xAF:
				case 0xE7:
				case 0xEF:
				{
					int max = r.ReadUInt16();
					r.ReadBytes(5);
					// Non-Unicode text is decoded with one fixed code page, and the collation
					// bytes skipped above are ignored. SQL Server decodes such a parameter by the
					// collation the client sent with it.
					Encoding encoding = type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(936);
					byte[] b;
					if (max == 0xFFFF)
					{
						ulong total = r.ReadUInt64();
						if (total == ulong.MaxValue) return null;
						MemoryStream plp = new MemoryStream();
						int chunk;
						while ((chunk = r.ReadInt32()) != 0)
						{
							plp.Write(r.ReadBytes(chunk), 0, chunk);
						}
						b = plp.ToArray();
					}
					else
					{
						int length = r.ReadUInt16();
						if (length == 0xFFFF) return null;
						b = r.ReadBytes(length);
					}
					return encoding.GetString(b);
				}
				default:
					throw new InvalidDataException("parameter type 0x" + type.ToString("X2") + " is not handled");
			}
		}
		#endregion
	}
}

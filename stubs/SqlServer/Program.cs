// Stand-in for SQL Server, which can't be had here: it speaks enough TDS 7.4 on 127.0.0.1 for
// System.Data.SqlClient (login, SQL batches, stored procedures called by RPC) and hands the work
// on to SQLite. Usage: SqlServer <schema script> <SQLite database file> [port, default 1433]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServer {
	class Program {
		const int PacketSize = 4096;
		// Latin1_General, case-insensitive: LCID 0x0409, flags, sort id 52
		static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		// procedure name -> body, from the schema script's CREATE PROCEDURE batches
		static readonly Dictionary<string, string> procedures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		static string connectionString;

		static void Main(string[] args) {
			connectionString = new SqliteConnectionStringBuilder { DataSource = args[1] }.ToString();
			LoadSchema(File.ReadAllText(args[0]));
			var listener = new TcpListener(IPAddress.Loopback, args.Length > 2 ? int.Parse(args[2]) : 1433);
			listener.Start();
			Console.WriteLine("SQL Server stand-in listening on " + listener.LocalEndpoint);
			while (true) {
				var client = listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		/// <summary>
		/// Keeps the procedures and, when the database has no table yet, runs the other batches,
		/// with T-SQL's "int IDENTITY(1,1)" written as SQLite's auto-numbered INTEGER key.
		/// </summary>
		static void LoadSchema(string script) {
			using var db = new SqliteConnection(connectionString);
			db.Open();
			using var count = new SqliteCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table'", db);
			bool empty = (long)count.ExecuteScalar() == 0;
			foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase)) {
				var proc = Regex.Match(batch, @"^\s*CREATE\s+PROC(?:EDURE)?\s+(\w+)[\s\S]*?\bAS\b([\s\S]*)$", RegexOptions.IgnoreCase);
				if (proc.Success)
					procedures[proc.Groups[1].Value] = proc.Groups[2].Value;
				else if (empty && batch.Trim() != "")
					new SqliteCommand(Regex.Replace(batch, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", RegexOptions.IgnoreCase), db).ExecuteNonQuery();
			}
		}

		static void Serve(TcpClient client) {
			using (client)
			using (var stream = client.GetStream())
			using (var db = new SqliteConnection(connectionString)) {
				db.Open();
				byte type;
				byte[] message;
				while ((message = Read(stream, out type)) != null) {
					var reply = new BinaryWriter(new MemoryStream());
					try {
						switch (type) {
							case 0x12: PreLogin(reply); break;
							case 0x10: Login(reply, message); break;
							case 0x01: Batch(reply, db, message); break;
							case 0x03: Rpc(reply, db, message); break;
							default: throw new NotSupportedException("TDS message type " + type);
						}
					} catch (Exception e) {
						reply.BaseStream.SetLength(0);
						Error(reply, e.Message);
					}
					Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
				}
			}
		}

		/// <summary>
		/// Reads one message, joining its packets; null when the client has closed.
		/// </summary>
		static byte[] Read(Stream stream, out byte type) {
			var message = new MemoryStream();
			var header = new byte[8];
			type = 0;
			do {
				if (!Fill(stream, header)) return null;
				type = header[0];
				var body = new byte[(header[2] << 8 | header[3]) - 8];
				if (!Fill(stream, body)) return null;
				message.Write(body, 0, body.Length);
			} while ((header[1] & 0x01) == 0);
			return message.ToArray();
		}

		static bool Fill(Stream stream, byte[] buffer) {
			for (int done = 0, n; done < buffer.Length; done += n)
				if ((n = stream.Read(buffer, done, buffer.Length - done)) == 0) return false;
			return true;
		}

		/// <summary>
		/// Sends a reply as tabular-result packets, the last one marked end of message.
		/// </summary>
		static void Send(Stream stream, byte[] data) {
			int offset = 0;
			byte id = 1;
			do {
				int length = Math.Min(PacketSize - 8, data.Length - offset);
				bool last = offset + length == data.Length;
				stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, id++, 0 }, 0, 8);
				stream.Write(data, offset, length);
				offset += length;
			} while (offset < data.Length);
		}

		static void PreLogin(BinaryWriter w) {
			// VERSION at offset 11 (6 bytes), ENCRYPTION at 17 (1 byte): encryption not supported
			w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0, 0, 0, 0, 0x02 });
		}

		static void Login(BinaryWriter w, byte[] login) {
			string database = Encoding.Unicode.GetString(login, BitConverter.ToUInt16(login, 68), BitConverter.ToUInt16(login, 70) * 2);
			Token(w, 0xE3, 1, BVarChar(database), BVarChar("master"));
			Token(w, 0xE3, 7, 5, collation, 0);
			Token(w, 0xAD, 1, new byte[] { 0x74, 0x00, 0x00, 0x04 }, BVarChar("SqlServer stand-in"), new byte[] { 15, 0, 0, 0 });
			Done(w, 0xFD, 0, 0);
		}

		static void Batch(BinaryWriter w, SqliteConnection db, byte[] message) {
			int headers = BitConverter.ToInt32(message, 0);
			var command = new SqliteCommand(Encoding.Unicode.GetString(message, headers, message.Length - headers), db);
			Execute(w, command, 0xFD);
			Done(w, 0xFD, 0, 0);
		}

		/// <summary>
		/// Runs a procedure by executing its body with the call's parameters bound by name.
		/// </summary>
		static void Rpc(BinaryWriter w, SqliteConnection db, byte[] message) {
			var r = new BinaryReader(new MemoryStream(message));
			r.ReadBytes(r.ReadInt32() - 4);
			string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));
			r.ReadUInt16();
			if (!procedures.TryGetValue(name, out var body))
				throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
			var command = new SqliteCommand(body, db);
			while (r.BaseStream.Position < r.BaseStream.Length) {
				string parameter = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
				r.ReadByte();
				object value;
				switch (r.ReadByte()) {
					case 0x26: // INTN
						r.ReadByte();
						value = r.ReadByte() == 0 ? DBNull.Value : (object)r.ReadInt32();
						break;
					case 0xE7: // NVARCHAR
						r.ReadBytes(2 + collation.Length);
						int length = r.ReadUInt16();
						value = length == 0xFFFF ? DBNull.Value : (object)Encoding.Unicode.GetString(r.ReadBytes(length));
						break;
					default:
						throw new NotSupportedException("Parameter type of " + parameter);
				}
				command.Parameters.AddWithValue(parameter, value);
			}
			Execute(w, command, 0xFF);
			w.Write((byte)0x79);
			w.Write(0);
			Done(w, 0xFE, 0, 0);
		}

		/// <summary>
		/// Writes each result set with its rows and DONE token, then one for the rows changed.
		/// </summary>
		static void Execute(BinaryWriter w, SqliteCommand command, byte done) {
			using var reader = command.ExecuteReader();
			do {
				if (reader.FieldCount == 0) continue;
				var isInt = new bool[reader.FieldCount];
				w.Write((byte)0x81);
				w.Write((ushort)reader.FieldCount);
				for (int i = 0; i < reader.FieldCount; i++) {
					isInt[i] = reader.GetDataTypeName(i).ToUpperInvariant().Contains("INT");
					w.Write(0);
					w.Write((ushort)1);
					if (isInt[i]) {
						w.Write(new byte[] { 0x26, 4 });
					} else {
						w.Write((byte)0xE7);
						w.Write((ushort)8000);
						w.Write(collation);
					}
					w.Write(BVarChar(reader.GetName(i)));
				}
				long rows = 0;
				for (; reader.Read(); rows++) {
					w.Write((byte)0xD1);
					for (int i = 0; i < reader.FieldCount; i++) {
						if (isInt[i]) {
							w.Write((byte)(reader.IsDBNull(i) ? 0 : 4));
							if (!reader.IsDBNull(i)) w.Write(Convert.ToInt32(reader.GetValue(i)));
						} else if (reader.IsDBNull(i)) {
							w.Write((ushort)0xFFFF);
						} else {
							var text = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i)));
							w.Write((ushort)text.Length);
							w.Write(text);
						}
					}
				}
				Done(w, done, 0x11, rows);
			} while (reader.NextResult());
			if (reader.RecordsAffected >= 0) Done(w, done, 0x11, reader.RecordsAffected);
		}

		static void Error(BinaryWriter w, string text) {
			var message = Encoding.Unicode.GetBytes(text);
			var number = BitConverter.GetBytes(50000);
			Token(w, 0xAA, number, 1, 16, BitConverter.GetBytes((ushort)text.Length), message,
				BVarChar("SqlServer stand-in"), BVarChar(""), BitConverter.GetBytes(1));
			Done(w, 0xFD, 0x02, 0);
		}

		static void Done(BinaryWriter w, byte token, ushort status, long rows) {
			w.Write(token);
			w.Write(status);
			w.Write((ushort)0);
			w.Write(rows);
		}

		/// <summary>
		/// Writes a token whose parts follow a USHORT length; a number part is one byte.
		/// </summary>
		static void Token(BinaryWriter w, byte token, params object[] parts) {
			var body = new MemoryStream();
			foreach (var part in parts) {
				if (part is int b) body.WriteByte((byte)b);
				else body.Write((byte[])part, 0, ((byte[])part).Length);
			}
			w.Write(token);
			w.Write((ushort)body.Length);
			w.Write(body.ToArray());
		}

		static byte[] BVarChar(string text) {
			var bytes = new byte[1 + text.Length * 2];
			bytes[0] = (byte)text.Length;
			Encoding.Unicode.GetBytes(text, 0, text.Length, bytes, 1);
			return bytes;
		}
	}
}

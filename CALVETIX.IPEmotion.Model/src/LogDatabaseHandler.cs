/*
 * Keeps log messages in an SQLite file under the application data "Database" directory, using one
 * connection, one prepared insert command and its five parameters per thread. CheckConnection
 * opens the connection lazily, creates the table and time index if they are absent and prepares
 * the insert; every operation except Delete goes through it first. Insert writes inside a
 * transaction, while ReadAll first trims the table through FifoHandlerCount and then reads every
 * remaining row. Any exception goes to ErrorHandler, which traces it and resets the calling
 * thread's state so the next call opens a new connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Stellt die Behandung der Datenbank für das Logging der Nachrichten zur Verfügung.
    /// </summary>
    public class LogDatabaseHandler : IDisposable
    {
        /// <summary>
        /// Datenbank-Connection.
        /// </summary>
        /// <remarks>
        /// Da es bei Messages zu einem sehr häufigen Insert kommt, will man nicht bei jedem
        /// Befehl neu die Datenbank öffnen. Aus diesem Grund wird nur eine Connection  pro
        /// Thread benötigt. Da es SQLite nicht möglich ist, für mehrere Treads auf die gleiche
        /// DB eine Connection zu öffnen, ist auch die Connection als  ThreadStatic markiert.
        /// </remarks>
        [ThreadStatic]
        private static SQLiteConnection connection;

        /// <summary>
        /// Mit dem wird der Datensatz und in Laufe dieses SQLiteCommand werden hinzugefügt
        /// </summary>
        [ThreadStatic] private static SQLiteCommand insertCommand;

        /// <summary>
        /// These five parameters are bound into insertCommand once by CheckConnection and
        /// InsertOperation only changes their values, so they must exist exactly when insertCommand
        /// does; Close clears all of them together.
        /// </summary>
        [ThreadStatic] private static SQLiteParameter paramTime,
                                                      paramTimeTicks,
                                                      paramText,
                                                      paramSource,
                                                      paramType;

        /// <summary>
        /// Datei, bei der die Datenbank abgelegt wird.
        /// </summary>
        static private string DatabaseFileName
        {
            get
            {
                return ApplicationSettings.GetApplicationDataDirectory("Database") + "LogMessages.db";
            }
        }

        /// <summary>
        /// Löscht alle Einträge in der LogMessages-Tabelle
        /// </summary>
        public static void Clear()
        {
            try
            {
                // Returning here avoids creating an empty database just to clear it, because
                // CheckConnection opens with FailIfMissing set to false.
                if (!System.IO.File.Exists(DatabaseFileName))
                    return;

                CheckConnection();

                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    string query = "DELETE FROM [LogMessages]";
                    SQLiteCommand command = new SQLiteCommand(query,
                                                              connection);
                    command.ExecuteNonQuery();

                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler(ex);
            }
        }

        /// <summary>
        /// Datenbank verkleinern.
        /// </summary>
        public static void Shrink()
        {
            try
            {
                if (!System.IO.File.Exists(DatabaseFileName))
                    return;

                CheckConnection();

                // VACUUM rebuilds the file so that space freed by deleted rows is released; it
                // runs without a transaction because SQLite refuses VACUUM inside one.
                string query1 = "VACUUM";
                SQLiteCommand command = new SQLiteCommand(query1,
                                                          connection);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorHandler(ex);
            }
        }

        /// <summary>
        /// Löscht die Datenbank-Datei
        /// </summary>
        public static void Delete()
        {
            try
            {
                // Closing first releases this thread's handle on the file; connections opened by
                // other threads are separate thread-static instances and are not touched here.
                Close();

                if (System.IO.File.Exists(DatabaseFileName))
                    System.IO.File.Delete(DatabaseFileName);
            }
            catch (Exception ex)
            {
                ErrorHandler(ex);
            }
        }

        /// <summary>
        /// Prüft die Datenbank-Connection. Wenn noch nicht geöffnet, wird diese jetzt
        /// hergestellt.
        /// Auch wenn noch nicht vorhanden, wird die Datenbank mit der Methode erstellt.
        /// </summary>
        private static void CheckConnection()
        {
            try
            {
                // The null check is per thread because the field is ThreadStatic, so each thread
                // opens and prepares its own connection and insert command on first use.
                if (connection != null)
                    return;

                System.Data.SQLite.SQLiteConnectionStringBuilder sb = new SQLiteConnectionStringBuilder();
                sb.DataSource = DatabaseFileName;
                // Ticks format with UTC kind decides how the DATETIME column is written and how
                // GetDateTime in ReadAll interprets it.
                sb.DateTimeFormat = SQLiteDateFormats.Ticks;
                sb.DateTimeKind = DateTimeKind.Utc;
                // With FailIfMissing false, Open creates the file when it does not exist, which is
                // how the first Insert creates the database.
                sb.FailIfMissing = false;
                sb.UseUTF16Encoding = true;

                connection = new SQLiteConnection(sb.ConnectionString);

                connection.Open();

                // Initialisieren der Felder
                string query =
                    "CREATE TABLE IF NOT EXISTS [LogMessages] ([Time] DATETIME  NOT NULL,[TimeTicks] INT8  NOT NULL,[Text] TEXT  NULL,[Type] INTEGER NULL,[Source] TEXT NULL)";

                string query1 = "CREATE INDEX IF NOT EXISTS [IndexTime] ON [LogMessages] ([Time] ASC)";

                // Table and index creation share one transaction, and both statements use IF NOT
                // EXISTS, so running them on every new connection is harmless.
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    SQLiteCommand command = new SQLiteCommand(query,
                                                              connection);
                    command.ExecuteNonQuery();
                    command.Dispose();

                    command = new SQLiteCommand(query1,
                                                connection);
                    command.ExecuteNonQuery();
                    command.Dispose();

                    transaction.Commit();
                }

                // Insert
                insertCommand = new SQLiteCommand(connection);

                paramTime = new SQLiteParameter("Time");
                paramTimeTicks = new SQLiteParameter("TimeTicks");
                paramText = new SQLiteParameter("Text");
                paramSource = new SQLiteParameter("Source");
                paramType = new SQLiteParameter("Type");

                insertCommand.CommandText =
                    "INSERT INTO [LogMessages] ([Time],[TimeTicks], [Text],[Source],[Type]) VALUES(@Time,@TimeTicks,@Text,@Source,@Type)";
                insertCommand.Parameters.Add(paramTime);
                insertCommand.Parameters.Add(paramTimeTicks);
                insertCommand.Parameters.Add(paramText);
                insertCommand.Parameters.Add(paramSource);
                insertCommand.Parameters.Add(paramType);
            }
            catch (Exception ex)
            {
                // ErrorHandler resets all per-thread fields, so a failed open is retried from
                // scratch on the next call.
                ErrorHandler(ex);
            }
        }

        /// <summary>
        /// Insert message in the log database
        /// </summary>
        /// <param name="messages">LogMessages to store.</param>
        public static void Insert(IEnumerable<LogMessage> messages)
        {
            try
            {
                CheckConnection();

                // One transaction covers the whole batch, so it is committed together; if any
                // insert throws, Commit is skipped and disposing the transaction rolls the batch
                // back.
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    foreach (LogMessage message in messages)
                    {
                        InsertOperation(message);
                    }

                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler(ex);
            }
        }

        /// <summary>
        /// Insert message in the log database
        /// </summary>
        /// <param name="message">LogMessage to store.</param>
        public static void Insert(LogMessage message)
        {
            try
            {
                CheckConnection();

                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    // Even a single message gets its own transaction; InsertOperation assumes
                    // CheckConnection has already prepared insertCommand and its parameters.
                    InsertOperation(message);

                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler(ex);
            }
        }

        /// <summary>
        /// Opertaion to insert a message.
        /// </summary>
        /// <param name="message">LogMessage to insert</param>
        private static void InsertOperation(LogMessage message)
        {
            // The time is stored twice: as DATETIME for sorting and reading, and as raw ticks in
            // TimeTicks, which the FIFO deletion compares against.
            paramTime.Value = message.Time;
            paramTimeTicks.Value = message.Time.Ticks;
            paramText.Value = message.Text;
            paramSource.Value = message.Source;
            paramType.Value = message.Type;

            insertCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Read all LogMessages from database.
        /// </summary>
        /// <param name="messages">Storage for read LogMessages.</param>
        public static void ReadAll(IList<LogMessage> messages)
        {
            try
            {
                if (!System.IO.File.Exists(DatabaseFileName))
                    return;

                CheckConnection();

                // Trims the table before reading. With 250 rows at distinct times, the row at
                // offset 200 is the 201st newest; rows with fewer ticks (49 rows) are deleted and
                // 201 rows remain, because the delete uses strict less-than.
                FifoHandlerCount(200);

                string query = "SELECT [Time],[Text],[Source],[Type] FROM [LogMessages]";

                SQLiteCommand command = new SQLiteCommand(query,
                                                          connection);
                SQLiteDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    DateTime time = reader.GetDateTime(0);
                    string data = reader.GetString(1);
                    // Source may be NULL and is mapped to null; Text is read directly with
                    // GetString.
                    string source = reader.IsDBNull(2) ? null : reader.GetString(2);
                    // Type is stored as an integer and cast through UInt16 to MessageType,
                    // matching the value written by InsertOperation.
                    int value = reader.GetInt32(3);

                    LogMessage message = new LogMessage(time,
                                                        (MessageType)(UInt16)value,
                                                        data,
                                                        source);
                    messages.Add(message);
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                ErrorHandler(ex);
            }
        }

        /// <summary>
        /// Finds the TimeTicks of the row just past the newest maxCountOfMessages (LIMIT -1 means
        /// no limit in SQLite, OFFSET skips that many rows) and deletes everything older than it.
        /// </summary>
        public static void FifoHandlerCount(int maxCountOfMessages)
        {
            try
            {
                if (!System.IO.File.Exists(DatabaseFileName))
                    return;

                CheckConnection();

                string query =
                    "SELECT [TimeTicks] FROM [LogMessages] ORDER BY [TIME] DESC LIMIT -1 OFFSET @Offset";

                SQLiteCommand command = new SQLiteCommand(query,
                                                          connection);
                command.Parameters.AddWithValue("Offset",
                                                maxCountOfMessages);
                SQLiteDataReader reader = command.ExecuteReader();

                long timeTicks = -1;

                if (reader.HasRows)
                {
                    reader.Read();

                    timeTicks = reader.GetInt64(0);
                }

                reader.Close();

                // timeTicks stays -1 when the table has no more than maxCountOfMessages rows,
                // because the query then returns no row, so nothing is deleted.
                if (timeTicks > 0)
                    FifoHandlerTicks(timeTicks);
            }
            catch (Exception ex)
            {
                ErrorHandler(ex);
            }
        }

        /// <summary>
        /// Deletes every message whose ticks are strictly less than the given time; a message
        /// stamped exactly at that time is kept.
        /// </summary>
        public static void FifoHandlerTime(DateTime time)
        {
            try
            {
                FifoHandlerTicks(time.Ticks);
            }
            catch (Exception ex)
            {
                ErrorHandler(ex);
            }
        }

        private static void FifoHandlerTicks(long timeTicks)
        {
            try
            {
                if (!System.IO.File.Exists(DatabaseFileName))
                    return;

                CheckConnection();

                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    string query =
                        "DELETE FROM [LogMessages] WHERE [TimeTicks] < @TimeTicks";
                    SQLiteCommand command = new SQLiteCommand(query,
                                                              connection);
                    command.Parameters.AddWithValue("TimeTicks",
                                                    timeTicks);
                    command.ExecuteNonQuery();

                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                ErrorHandler(ex);
            }
        }

        /// <summary>
        /// Errors are traced and then every per-thread resource is dropped; anything thrown while
        /// tracing or closing is swallowed so the handler itself cannot raise.
        /// </summary>
        private static void ErrorHandler(Exception exception)
        {
            try
            {
                IpeTrace.Trace(IpeTrace.Severity.Error,
                               IpeTrace.Filter.Error,
                               "Database",
                               "LogdatabaseHandler: Unerwartete Ausnahme: {0}",
                               exception.ToString());

                Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The finally block nulls every field even when disposing throws, so CheckConnection will
        /// always build a new connection afterwards.
        /// </summary>
        static private void Close()
        {
            try
            {
                if (insertCommand != null)
                    insertCommand.Dispose();

                if (connection != null)
                {
                    connection.Close();
                    connection.Dispose();
                }
            }
            catch
            {
            }
            finally
            {
                paramTime = null;
                paramTimeTicks = null;
                paramSource = null;
                paramType = null;
                paramText = null;

                insertCommand = null;
                connection = null;
            }
        }

        /// <summary>
        /// The instance holds no state of its own; Dispose closes only the static resources of the
        /// thread that calls it.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}

/*
 * Runs SQL against a Firebird database, opening a new connection from
 * GlobalVariable.dbConnctionString for each call and closing it in a finally block, so no
 * connection is shared between calls. Query executes a statement inside a transaction, and Select
 * fills a DataTable. Both bind values in order as parameters and show a message box before
 * rethrowing an exception.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace PDF_Txt
{
    public class DBquery
    {
        public DBquery()
        {
        }

        /// <summary>
        /// Runs one statement in its own transaction, committed only if it succeeds. Each ? in the
        /// statement takes the next of values, as a parameter.
        /// </summary>
        public void Query(string qry, params object[] values)
        {
            // These are declared outside the try blocks so the finally block can still reach them
            // after a failure.
            FbConnection FbConn = null;
            FbTransaction transaction = null;
            FbCommand command = null;

            try
            {
                FbConn = new FbConnection(GlobalVariable.dbConnctionString);
                FbConn.Open();

                try
                {
                    transaction = FbConn.BeginTransaction();
                    command = new FbCommand();
                    command.CommandText = qry;
                    command.Connection = FbConn;
                    command.Transaction = transaction;
                    foreach (object value in values)
                        command.Parameters.AddWithValue("@p" + command.Parameters.Count, value);
                    command.ExecuteNonQuery();
                    // This is reached only if ExecuteNonQuery returned without throwing.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("디비 저장 중에 오류가 발생했습니다. 예시소프트로 디비를 보내주세요." + qry);
                    try
                    {
                        // This undoes the statement's changes before the exception moves on to the
                        // outer handler.
                        transaction.Rollback();
                        throw;
                    }
                    catch (Exception ex2)
                    {
                        throw;
                    }
                }
                finally
                {
                    // command is still null if the failure happened before it was created.
                    if (command != null)
                        command.Dispose();
                    // This runs on success and on failure, so every call closes its connection.
                    FbConn.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("DB연결에 실패했습니다.");
                throw;
            }
        }

        /// <summary>
        /// Returns a filled table that stays usable after the connection closes. Each ? in the
        /// statement takes the next of values, as a parameter.
        /// </summary>
        public DataTable Select(string qry, params object[] values)
        {
            FbConnection FbConn = null;

            try
            {
                FbConn = new FbConnection(GlobalVariable.dbConnctionString);
                FbConn.Open();
                try
                {
                    FbDataAdapter adapter = new FbDataAdapter();
                    adapter.SelectCommand = new FbCommand(qry, FbConn);
                    foreach (object value in values)
                        adapter.SelectCommand.Parameters.AddWithValue("@p" + adapter.SelectCommand.Parameters.Count, value);
                    var dt = new DataTable();
                    // Fill reads every row into dt before the connection closes.
                    adapter.Fill(dt);
                    return dt;
                }
                catch (Exception ex)
                {
                    throw;
                }
                finally
                {
                    // This runs after dt has been filled, so the returned table already holds its
                    // rows.
                    FbConn.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("DB연결에 실패했습니다.");
                throw;
            }
        }
    }
}

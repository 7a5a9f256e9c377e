/*
 * Runs SQL text and stored procedures against the EMR database. Every public method funnels into
 * Run, which opens a new SqlConnection, builds the command, awaits the supplied action and
 * disposes both. The reader variants map each row into a list through a function the caller gives;
 * the others return a row count or a single value. The connection string is fixed at construction
 * from the configured EMR program.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using EMRAgent.Common;
using EMRAgent.PelraLio;

namespace EMRAgent.Helpers
{
    /// <summary>
    /// EMR DB 질의. 연결 문자열은 설정된 EMR 프로그램(원클릭, 덴트웹)이 만든 것을 쓰고,
    /// 질의마다 연결을 열고 닫는다.
    /// </summary>
    public class SQLHp : IDisposable
    {
        /// <summary>
        /// Left null when the EMR program is neither OneClick nor DentWeb, so this helper works
        /// only with those two programs.
        /// </summary>
        private readonly string connStr;

        public SQLHp()
        {
            switch (Configs.EMRProgram)
            {
                case EMRProgram.OsstemOneClick:
                    // A OneClick instance is created here only to read its connStr.
                    connStr = new OneClick().connStr;
                    break;
                case EMRProgram.Dentweb:
                    connStr = new DentWeb().connStr;
                    break;
            }
        }

        public Task<List<T>> ExecSQL<T>(string sql, Func<SqlDataReader, T> read, params SqlParameter[] parameters)
        {
            return ExecReader(sql, CommandType.Text, read, parameters);
        }

        public Task<List<T>> ExecProc<T>(string proc, Func<SqlDataReader, T> read, params SqlParameter[] parameters)
        {
            return ExecReader(proc, CommandType.StoredProcedure, read, parameters);
        }

        /// <summary>
        /// The affected-row count is discarded; the task completes once the procedure has run.
        /// </summary>
        public Task ExecuteProc(string proc, SqlParameter[] parameters)
        {
            return Run(proc, CommandType.StoredProcedure, parameters, cmd => cmd.ExecuteNonQueryAsync());
        }

        public Task<int> ExecuteNonQueryAsync(string sql, SqlParameter[] parameters)
        {
            return Run(sql, CommandType.Text, parameters, cmd => cmd.ExecuteNonQueryAsync());
        }

        /// <summary>
        /// Returns the first column of the first row, or null when no row comes back.
        /// </summary>
        public Task<object> ExecuteScalarAsync(string sql, SqlParameter[] parameters)
        {
            return Run(sql, CommandType.Text, parameters, cmd => cmd.ExecuteScalarAsync());
        }

        /// <summary>
        /// The read callback runs once per row while the reader is on that row, so it must copy
        /// values out and not keep the SqlDataReader. The reader is closed before the list is
        /// returned.
        /// </summary>
        private Task<List<T>> ExecReader<T>(string sql, CommandType type, Func<SqlDataReader, T> read, SqlParameter[] parameters)
        {
            return Run(sql, type, parameters, async cmd =>
            {
                var rtn = new List<T>();
                using (var dr = await cmd.ExecuteReaderAsync())
                {
                    while (await dr.ReadAsync())
                        rtn.Add(read(dr));
                }
                return rtn;
            });
        }

        /// <summary>
        /// 연결을 열고 명령을 실행한 뒤 닫는다.
        /// </summary>
        private async Task<T> Run<T>(string sql, CommandType type, SqlParameter[] parameters, Func<SqlCommand, Task<T>> execute)
        {
            // The using blocks dispose the command and the connection even when execution throws,
            // which returns the connection to the pool.
            using (var conn = new SqlConnection(connStr))
            using (var cmd = CreateCommand(conn, sql, type, parameters))
            {
                // The connection is opened only after the command is built, because a SqlCommand
                // needs an open connection only when it executes.
                await conn.OpenAsync();
                return await execute(cmd);
            }
        }

        private static SqlCommand CreateCommand(SqlConnection conn, string sql, CommandType type, SqlParameter[] parameters)
        {
            var cmd = new SqlCommand(sql, conn) { CommandType = type };
            // A null array is allowed and means the command has no parameters.
            if (parameters != null)
                cmd.Parameters.AddRange(parameters);
            return cmd;
        }

        /// <summary>
        /// 풀에 남은 연결을 닫는다.
        /// </summary>
        public void Dispose()
        {
            // ClearPool works on the whole pool for this connection string, so it also closes idle
            // connections that other SQLHp instances with the same string would reuse.
            if (!string.IsNullOrEmpty(connStr))
                SqlConnection.ClearPool(new SqlConnection(connStr));
        }
    }
}

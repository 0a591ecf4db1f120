/*
 * Stand-in for the native part of System.Data.SQLite 1.0.111 ("SQLite.Interop.dll") on
 * machines for which its NuGet package ships no native build (Linux aarch64).
 *
 * The managed System.Data.SQLite.dll imports two kinds of entry points from SQLite.Interop.dll:
 * plain sqlite3_* functions, which resolve through this library's dependency on the system's
 * libsqlite3, and the *_interop and interop_* helpers defined here, each mapped onto the public
 * sqlite3 API. Mono looks for the library as libSQLite.Interop.dll.so beside the managed
 * assembly; the build compiles this file with gcc against libsqlite3 (libsqlite3-dev) and copies
 * it there.
 *
 * The helpers that need the engine's internal structures are left out, as SICom never reaches
 * them: index column details (GetSchema("IndexColumns")), cursor row ids (readers opened with
 * CommandBehavior.KeyInfo) and a function context's collation (SQLiteFunctionEx).
 */
#include <string.h>
#include <sqlite3.h>

#define INTEROP_VERSION "1.0.111.0"
#define INTEROP_SOURCE_ID "SQLite.Interop stand-in over the system libsqlite3"

static int utf16_bytes(const void *p)
{
    const unsigned short *s = (const unsigned short *)p;
    int n = 0;
    if (s == 0)
        return 0;
    while (s[n] != 0)
        n++;
    return n * (int)sizeof(unsigned short);
}

static const char *with_len(const char *p, int *plen)
{
    *plen = (p != 0) ? (int)strlen(p) : 0;
    return p;
}

static const void *with_len16(const void *p, int *plen)
{
    *plen = utf16_bytes(p);
    return p;
}

/* Library identity. */

const char *interop_libversion(void) { return INTEROP_VERSION; }
const char *interop_sourceid(void) { return INTEROP_SOURCE_ID; }
int interop_compileoption_used(const char *zOptName) { return sqlite3_compileoption_used(zOptName); }
const char *interop_compileoption_get(int N) { return sqlite3_compileoption_get(N); }

/* Connections. */

/* The SQL function last_rows_affected(), which the EF6 provider's inserts of store-generated keys call. */
static void last_rows_affected(sqlite3_context *ctx, int argc, sqlite3_value **argv)
{
    (void)argc; (void)argv;
    sqlite3_result_int(ctx, sqlite3_changes(sqlite3_context_db_handle(ctx)));
}

int sqlite3_open_interop(const char *filename, const char *vfsName, int flags, int extFuncs, sqlite3 **ppdb)
{
    (void)extFuncs;
    int ret = sqlite3_open_v2(filename, ppdb, flags, vfsName);
    if (ret == SQLITE_OK)
        ret = sqlite3_create_function(*ppdb, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
    return ret;
}

int sqlite3_open16_interop(const char *filename, const char *vfsName, int flags, int extFuncs, sqlite3 **ppdb)
{
    int ret = sqlite3_open_interop(filename, vfsName, flags, extFuncs, ppdb);
    if (ret == SQLITE_OK)
        ret = sqlite3_exec(*ppdb, "PRAGMA encoding = 'UTF-16'", 0, 0, 0);
    return ret;
}

int sqlite3_close_interop(sqlite3 *db) { return sqlite3_close_v2(db); }
int sqlite3_changes_interop(sqlite3 *db) { return sqlite3_changes(db); }
const char *sqlite3_errmsg_interop(sqlite3 *db, int *plen) { return with_len(sqlite3_errmsg(db), plen); }

int sqlite3_create_function_interop(sqlite3 *db, const char *zFunctionName, int nArg, int eTextRep, void *pvUser,
                                    void (*func)(sqlite3_context *, int, sqlite3_value **),
                                    void (*funcstep)(sqlite3_context *, int, sqlite3_value **),
                                    void (*funcfinal)(sqlite3_context *), int needCollSeq)
{
    (void)needCollSeq;
    return sqlite3_create_function(db, zFunctionName, nArg, eTextRep, pvUser, func, funcstep, funcfinal);
}

int sqlite3_table_column_metadata_interop(sqlite3 *db, const char *zDbName, const char *zTableName, const char *zColumnName,
                                          const char **pzDataType, const char **pzCollSeq, int *pNotNull, int *pPrimaryKey,
                                          int *pAutoinc, int *pdtLen, int *pcsLen)
{
    int ret = sqlite3_table_column_metadata(db, zDbName, zTableName, zColumnName, pzDataType, pzCollSeq,
                                            pNotNull, pPrimaryKey, pAutoinc);
    *pdtLen = (*pzDataType != 0) ? (int)strlen(*pzDataType) : 0;
    *pcsLen = (*pzCollSeq != 0) ? (int)strlen(*pzCollSeq) : 0;
    return ret;
}

/* Statements. */

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int nbytes, sqlite3_stmt **ppstmt, const char **pztail, int *plen)
{
    int n = sqlite3_prepare_v2(db, sql, nbytes, ppstmt, pztail);
    *plen = (*pztail != 0) ? (int)strlen(*pztail) : 0;
    return n;
}

int sqlite3_finalize_interop(sqlite3_stmt *stmt) { return sqlite3_finalize(stmt); }
int sqlite3_reset_interop(sqlite3_stmt *stmt) { return sqlite3_reset(stmt); }

const char *sqlite3_bind_parameter_name_interop(sqlite3_stmt *stmt, int iCol, int *plen)
{
    return with_len(sqlite3_bind_parameter_name(stmt, iCol), plen);
}

const char *sqlite3_column_name_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len(sqlite3_column_name(stmt, iCol), plen); }
const void *sqlite3_column_name16_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len16(sqlite3_column_name16(stmt, iCol), plen); }
const char *sqlite3_column_decltype_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len(sqlite3_column_decltype(stmt, iCol), plen); }
const void *sqlite3_column_decltype16_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len16(sqlite3_column_decltype16(stmt, iCol), plen); }
const char *sqlite3_column_database_name_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len(sqlite3_column_database_name(stmt, iCol), plen); }
const void *sqlite3_column_database_name16_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len16(sqlite3_column_database_name16(stmt, iCol), plen); }
const char *sqlite3_column_table_name_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len(sqlite3_column_table_name(stmt, iCol), plen); }
const void *sqlite3_column_table_name16_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len16(sqlite3_column_table_name16(stmt, iCol), plen); }
const char *sqlite3_column_origin_name_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len(sqlite3_column_origin_name(stmt, iCol), plen); }
const void *sqlite3_column_origin_name16_interop(sqlite3_stmt *stmt, int iCol, int *plen) { return with_len16(sqlite3_column_origin_name16(stmt, iCol), plen); }

const unsigned char *sqlite3_column_text_interop(sqlite3_stmt *stmt, int iCol, int *plen)
{
    const unsigned char *p = sqlite3_column_text(stmt, iCol);
    *plen = sqlite3_column_bytes(stmt, iCol);
    return p;
}

const void *sqlite3_column_text16_interop(sqlite3_stmt *stmt, int iCol, int *plen)
{
    const void *p = sqlite3_column_text16(stmt, iCol);
    *plen = sqlite3_column_bytes16(stmt, iCol);
    return p;
}

/* Values. */

const unsigned char *sqlite3_value_text_interop(sqlite3_value *val, int *plen)
{
    const unsigned char *p = sqlite3_value_text(val);
    *plen = sqlite3_value_bytes(val);
    return p;
}

const void *sqlite3_value_text16_interop(sqlite3_value *val, int *plen)
{
    const void *p = sqlite3_value_text16(val);
    *plen = sqlite3_value_bytes16(val);
    return p;
}

/* Memory, backups and blobs. */

int sqlite3_malloc_size_interop(void *p) { return (int)sqlite3_msize(p); }
int sqlite3_backup_finish_interop(sqlite3_backup *p) { return sqlite3_backup_finish(p); }
int sqlite3_blob_close_interop(sqlite3_blob *p) { return sqlite3_blob_close(p); }

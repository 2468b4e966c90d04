/* Stand-in for the tax office's ExportCustomFile.dll (NTS_GetFileSize, NTS_GetFileBuf), over
 * Poppler's GLib library: opens the statement PDF with its password and gives the attachment whose
 * file name ends in "." + szName. -1: the file can't be opened or the password is wrong; -2: no
 * such attachment. bAnsi is taken and not used; the bytes are given as they are stored. */
#include <string.h>
#include <poppler.h>

static gboolean append(const gchar *buf, gsize count, gpointer data, GError **error)
{
    g_byte_array_append((GByteArray *)data, (const guint8 *)buf, count);
    return TRUE;
}

/* The attachment's bytes in *bytes, or a negative result. */
static int read_attachment(const char *file, const char *password, const char *name, GByteArray **bytes)
{
    gchar *path = g_canonicalize_filename(file, NULL);
    gchar *uri = g_filename_to_uri(path, NULL, NULL);
    PopplerDocument *doc = uri ? poppler_document_new_from_file(uri, password, NULL) : NULL;
    g_free(path);
    g_free(uri);
    if (doc == NULL)
        return -1;

    gchar *suffix = g_strconcat(".", name, NULL);
    size_t suffix_len = strlen(suffix);
    int result = -2;
    GList *list = poppler_document_get_attachments(doc), *l;
    for (l = list; l != NULL && result == -2; l = l->next) {
        PopplerAttachment *attachment = l->data;
        size_t len = attachment->name ? strlen(attachment->name) : 0;
        if (len >= suffix_len && g_ascii_strcasecmp(attachment->name + len - suffix_len, suffix) == 0) {
            *bytes = g_byte_array_new();
            poppler_attachment_save_to_callback(attachment, append, *bytes, NULL);
            result = (int)(*bytes)->len;
        }
    }
    g_list_free_full(list, g_object_unref);
    g_free(suffix);
    g_object_unref(doc);
    return result;
}

int NTS_GetFileSize(const char *szIn, const char *szPassword, const char *szName, int bAnsi)
{
    GByteArray *bytes = NULL;
    int result = read_attachment(szIn, szPassword, szName, &bytes);
    if (bytes != NULL)
        g_byte_array_free(bytes, TRUE);
    return result;
}

int NTS_GetFileBuf(const char *szIn, const char *szPassword, const char *szName, unsigned char *pcBuffer, int bAnsi)
{
    GByteArray *bytes = NULL;
    int result = read_attachment(szIn, szPassword, szName, &bytes);
    if (bytes != NULL) {
        memcpy(pcBuffer, bytes->data, bytes->len);
        g_byte_array_free(bytes, TRUE);
    }
    return result;
}

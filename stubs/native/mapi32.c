/*
 * Stand-in for mapi32.dll's MAPISendMail, the system's mail client, which this machine lacks:
 * MapiMailMessage calls it through DllImport, and Mono loads this file as libmapi32.so from the
 * program's folder. It writes the message's subject, body and attachments (and whether each
 * file exists) to standard output and answers success.
 */
#include <stdint.h>
#include <stdio.h>
#include <unistd.h>

typedef struct
{
    uint32_t reserved;
    uint32_t flags;
    uint32_t position;
    char *path_name;
    char *file_name;
    void *file_type;
} MapiFileDesc;

typedef struct
{
    uint32_t reserved;
    char *subject;
    char *note_text;
    char *message_type;
    char *date_received;
    char *conversation_id;
    uint32_t flags;
    void *originator;
    uint32_t recip_count;
    void *recips;
    uint32_t file_count;
    MapiFileDesc *files;
} MapiMessage;

uint32_t MAPISendMail(uintptr_t session, uintptr_t ui_param, MapiMessage *message, uint32_t flags, uint32_t reserved)
{
    uint32_t i;
    printf("MAPISendMail subject: %s\n", message->subject ? message->subject : "");
    printf("MAPISendMail body: %s\n", message->note_text ? message->note_text : "");
    for (i = 0; i < message->file_count; i++)
    {
        const char *path = message->files[i].path_name;
        printf("MAPISendMail attachment: %s (%s)\n", path, access(path, F_OK) == 0 ? "exists" : "missing");
    }
    fflush(stdout);
    return 0;
}

/* Stand-in for the Windows call GetPrivateProfileInt of KERNEL32.DLL, which Mono can't load.
 * MIT_ALNK.dll.config maps KERNEL32.DLL to this library; libinih parses the INI file. */
#include <ini.h>
#include <stdlib.h>
#include <strings.h>

struct lookup
{
	const char *app;
	const char *key;
	int value;
	int found;
};

static int handler(void *user, const char *section, const char *name, const char *value)
{
	struct lookup *l = user;

	/* The first entry of the key counts, as on Windows. */
	if(!l->found && strcasecmp(section, l->app) == 0 && strcasecmp(name, l->key) == 0)
	{
		l->value = (int)strtol(value, NULL, 10);
		l->found = 1;
	}
	return 1;
}

/* The value of key in section app of file as a decimal integer; def when the file, the
 * section or the key is missing. */
unsigned int GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
	struct lookup l = { app, key, def, 0 };

	ini_parse(file, handler, &l);
	return (unsigned int)l.value;
}

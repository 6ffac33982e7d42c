/*
 * Stand-in for the native crp32dll.dll licence engine that ElsaLin.cs (class BelnoRex) calls.
 * It is not the vendor's library: it never grants a licence, a trial or a key. It exports the
 * entry points that ElsaLin.cs declares and does the plain work of the calls that are not
 * licence decisions (site code, custom bytes, error text, net handle, time string, drive data).
 * Built with gcc by crp32dll.targets as libcrp32dll.dll.so beside the program that loads it.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define STANDIN_VERSION 1
#define CUSTOM_BYTES 500
#define NOT_INIT (-111) /* CKGeneralInitNotCalled */

static int initialized;
static char *init_path;
static unsigned char custom_bytes[CUSTOM_BYTES];
static int custom_bytes_set;
static int net_handle;

int InitElsalin(const char *path, const char *master_key, const char *user_key, int allow_floppy, int network_timeout)
{
	FILE *f;
	if (initialized)
		return -10; /* CKInitMultipleCallToInit */
	f = fopen(path, "rb");
	if (!f)
		return -1; /* CKInitFileNotFound */
	fclose(f);
	free(init_path);
	init_path = strdup(path);
	initialized = 1;
	return 0;
}

void EndElsalin(void)
{
	initialized = 0;
	custom_bytes_set = 0;
	memset(custom_bytes, 0, CUSTOM_BYTES);
}

int elsalinVersion(void)
{
	return STANDIN_VERSION;
}

/* Licence decisions: no licence is ever present. */

int GetAuthorization(int *level, int decrement)
{
	if (!initialized)
		return NOT_INIT;
	*level = 0;
	return -4; /* CKAuthNotPresent */
}

int GetAuthorization2(int decrement)
{
	return initialized ? -4 : NOT_INIT;
}

int GetLevel(int num_define_opts)
{
	return initialized ? -4 : NOT_INIT;
}

int ckChallenge(int random1, int random2)
{
	return initialized ? -4 : NOT_INIT;
}

int CKChallenge32(int random1, int random2)
{
	return initialized ? -4 : NOT_INIT;
}

int GetOption(int num_define_opts, int optnum)
{
	return initialized ? -1 : NOT_INIT; /* CKOptionUnauthorized */
}

int GetNumCopies(void)
{
	return initialized ? 0 : NOT_INIT;
}

int GetNumMultiUsers(void)
{
	return initialized ? 0 : NOT_INIT;
}

int GetRestrictionInfo(int *authopt, int *start_date, int *num_allowed, int *num_used)
{
	if (!initialized)
		return NOT_INIT;
	*authopt = *start_date = *num_allowed = *num_used = 0; /* CKRestrictionTypeNone */
	return -1; /* CKRestrictionInvalid */
}

int Get1RestInfo(int which)
{
	if (!initialized)
		return NOT_INIT;
	return (which >= 1 && which <= 3) ? 0 : -1; /* CKWhichEnum, else CKGet1OutOfRange */
}

int SaveSiteKey(const char *sitekey)
{
	return initialized ? -1 : NOT_INIT; /* CKKeyEntryCheckFail */
}

int readyToTry(int authlevel, int num_days)
{
	return initialized ? -2 : NOT_INIT; /* CKTryCouldNotGetSiteKey */
}

int readyToTryDays(int authlevel, int num_days, int version, int copies)
{
	return initialized ? -2 : NOT_INIT;
}

int readyToTryRuns(int authlevel, int num_runs, int version, int copies)
{
	return initialized ? -2 : NOT_INIT;
}

int RegisterTransfer(const char *target)
{
	return initialized ? -2 : NOT_INIT; /* CKRegisterCouldNotOpenTargetRegFile */
}

int TransferOut(const char *target)
{
	return initialized ? -1 : NOT_INIT; /* CKOutThisNotAuthorized */
}

int TransferIn(const char *target)
{
	return initialized ? -8 : NOT_INIT; /* CKInSourceHasNoLicense */
}

int DirectTransfer(const char *target)
{
	return initialized ? -1 : NOT_INIT; /* CKDirectThisNotAuthorized */
}

int AcquireLicense(const char *license_path)
{
	return initialized ? -1 : NOT_INIT; /* CKAcquireSourceNotAuthorized */
}

int KillLicense(char *confirm_code)
{
	return initialized ? -2 : NOT_INIT; /* CKKillElsaLinNotAuthorized */
}

int FloatingLicenseSnapshot(int buf_size, int *num_entries, void *buf)
{
	if (!initialized)
		return NOT_INIT;
	*num_entries = 0;
	return -1; /* CKFloatSnapNoNetworkLicense */
}

/* Plain work. */

static unsigned int fnv1a(unsigned int hash, const char *s)
{
	for (; *s; s++)
		hash = (hash ^ (unsigned char)*s) * 16777619u;
	return hash;
}

static void site_code(char *out)
{
	char host[256] = "";
	gethostname(host, sizeof host - 1);
	sprintf(out, "%08X", fnv1a(fnv1a(2166136261u, host), init_path));
}

int GetSiteCode(char *code)
{
	if (!initialized)
		return NOT_INIT;
	site_code(code);
	return 0; /* CKCodeOk */
}

char *GetSiteCode2(void)
{
	char code[9] = "";
	if (initialized)
		site_code(code);
	return strdup(code);
}

int SetCustomInfoBytes(const unsigned char *buf)
{
	if (!initialized)
		return NOT_INIT;
	memcpy(custom_bytes, buf, CUSTOM_BYTES);
	custom_bytes_set = 1;
	return 0; /* CKInCustomByteOk */
}

int GetCustomInfoBytes(unsigned char *buf)
{
	if (!initialized)
		return NOT_INIT;
	if (!custom_bytes_set)
		return -1; /* CKCustomBytesCannotFind */
	memcpy(buf, custom_bytes, CUSTOM_BYTES);
	return 0; /* CKCustomBytesOk */
}

void ExplainErr2(int function_code, int error_code, char *message)
{
	sprintf(message, "Error %d in function %d", error_code, function_code);
}

char *ExplainErr(int function_code, int error_code)
{
	char message[64];
	ExplainErr2(function_code, error_code, message);
	return strdup(message);
}

void SetNetHandle(int handle)
{
	net_handle = handle;
}

int GetNetHandle(void)
{
	return net_handle;
}

char *CKTimeString(char *buf, int cktime)
{
	time_t t = cktime;
	struct tm tm;
	gmtime_r(&t, &tm);
	strftime(buf, 1000, "%Y-%m-%d %H:%M:%S", &tm);
	return strdup(buf);
}

int GetDrivePermanentSerialData(char *model, char *serial, char *firmware)
{
	strcpy(model, "crp32dll stand-in drive");
	gethostname(serial, 999);
	sprintf(firmware, "%d", STANDIN_VERSION);
	return 0; /* CKHardOk */
}

/* Stand-in for the laptop's BIOS and device library VnvsDll.dll, which exists only on the laptop.
 * Each function answers what its own environment variable says (unset means 0), so a run or a
 * test sets the device state: VNVS_<function> for a result, VNVS_<function>_<n> for the n-th
 * argument's variant (CallBios's check type, HDDPswValueAsama's drive) or for array slot n. */
#include <stdio.h>
#include <stdlib.h>

static int env(const char *name)
{
	const char *value = getenv(name);
	return value ? atoi(value) : 0;
}

static int env_n(const char *name, int n)
{
	char full[64];
	snprintf(full, sizeof full, "%s_%d", name, n);
	return env(full);
}

int CallBios(int checktype) { return env_n("VNVS_CallBios", checktype); }
int HDDPswValueAsama(int deviceNum) { return env_n("VNVS_HDDPswValueAsama", deviceNum); }
int CheckTPM(void) { return env("VNVS_CheckTPM"); }

/* Seconds in slot 2 (standby) and slot 3 (hibernation). */
void GetHardWareInfo(int *hardInfo, int num)
{
	hardInfo[2] = env_n("VNVS_GetHardWareInfo", 2);
	hardInfo[3] = env_n("VNVS_GetHardWareInfo", 3);
}

/* Display-off seconds in slot 0. */
void GetMonitorCutTime(int *hardInfo, int num) { hardInfo[0] = env_n("VNVS_GetMonitorCutTime", 0); }

/* Lid-close action code in slot 4. */
void GetLDCloseAction(int *hardInfo, int num) { hardInfo[4] = env_n("VNVS_GetLDCloseAction", 4); }

int GetPowerButtonAction(void) { return env("VNVS_GetPowerButtonAction"); }
int CheckCD(void) { return env("VNVS_CheckCD"); }
int CheckCDWasabiSR(void) { return env("VNVS_CheckCDWasabiSR"); }
int CheckILink(int *iSpInfo, int *iMS, int *iSD, int *iPC, int *iILink) { return env("VNVS_CheckILink"); }
int CheckILinkAsama(int *iMS, int *iSD, int *iILink) { return env("VNVS_CheckILinkAsama"); }
int CheckILinkWasabiSR(void) { return env("VNVS_CheckILinkWasabiSR"); }
int CheckLan(void) { return env("VNVS_CheckLan"); }
int CheckLanAsama(void) { return env("VNVS_CheckLanAsama"); }
int CheckLanWasabiSR(void) { return env("VNVS_CheckLanWasabiSR"); }
int CheckTouchPad(void) { return env("VNVS_CheckTouchPad"); }
int CheckModem(void) { return env("VNVS_CheckModem"); }

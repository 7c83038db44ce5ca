/* Stand-in for RicohDll.dll, the port-restriction driver's library, which exists only on the
 * laptop. GetRicohStatus writes the i.LINK restriction flag (a 4-byte BOOL) from the environment
 * variable RICOH_GetRicohStatus (unset means 0, not restricted). */
#include <stdlib.h>

int GetRicohStatus(int *bForbided)
{
	const char *value = getenv("RICOH_GetRicohStatus");
	*bForbided = value ? atoi(value) : 0;
	return 0;
}

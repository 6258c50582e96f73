/*
 * Stand-in for a serial adapter's modem lines, preloaded with LD_PRELOAD.
 * A pseudo-terminal has no DTR or RTS, so Mono's SerialPort fails to open one ("Inappropriate
 * ioctl for device"). Where the real ioctl refuses a modem-line request, this answers it from
 * a kept set of line bits instead; every other request goes to the real ioctl.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

static int iModemBits;

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list ap;
	void *arg;
	int iResult;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (real_ioctl == NULL)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	iResult = real_ioctl(fd, request, arg);
	if (iResult == -1 && (errno == ENOTTY || errno == EINVAL))
	{
		switch (request)
		{
			case TIOCMGET:
				*(int *)arg = iModemBits;
				return 0;
			case TIOCMSET:
				iModemBits = *(int *)arg;
				return 0;
			case TIOCMBIS:
				iModemBits |= *(int *)arg;
				return 0;
			case TIOCMBIC:
				iModemBits &= ~*(int *)arg;
				return 0;
		}
	}
	return iResult;
}

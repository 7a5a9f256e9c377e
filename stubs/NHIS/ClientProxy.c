/*
 * Stand-in written for this project (EMRAgent on Mono/Linux). It stands in for SoftForum's
 * ClientProxy (XecureProxy client) program, which EMRAgent starts before the NHIS QR-code check
 * (NHISLinkageHp.QRCodeVerification / RunProxy via OperateHp.RunApp) and then looks for with
 * Process.GetProcessesByName("ClientProxy"). It does no proxying: it only has to be running.
 *
 * It is a native program on purpose: a managed ClientProxy.exe run by Mono is listed under the
 * runtime's name (mono-sgen), not "ClientProxy", so the program's check would never find it.
 * Built as an executable named ClientProxy.exe, Mono's Process.Start runs it directly and the
 * process is listed as "ClientProxy".
 *
 * It detaches its standard input/output/error (to /dev/null) so it never holds the starter's
 * pipes open, then idles until it is killed (SIGKILL from Process.Kill) or gets SIGTERM/SIGINT.
 */
#include <fcntl.h>
#include <unistd.h>

int main(void)
{
    int null_fd = open("/dev/null", O_RDWR);
    if (null_fd >= 0) {
        dup2(null_fd, STDIN_FILENO);
        dup2(null_fd, STDOUT_FILENO);
        dup2(null_fd, STDERR_FILENO);
        if (null_fd > STDERR_FILENO)
            close(null_fd);
    }
    for (;;)
        pause();
    return 0;
}

/* Stand-in for Beiyang's BYNetPortAPI.dll (Windows printer driver), built with gcc into
 * libBYNetPortAPI.so, which Mono loads for "BYNetPortAPI.dll" (dllmap in APP31.exe.config).
 * Only the functions APP31's UnmanagedAPI calls, over plain TCP to the printer:
 * print channel on the given port, status (ESC v) on port 4000.
 * Strings arrive as Mono marshals them (UTF-8); a length counted for GBK text is shorter than the
 * UTF-8 bytes, so the whole string is sent and the caller's length is returned. */
#include <arpa/inet.h>
#include <errno.h>
#include <fcntl.h>
#include <netinet/in.h>
#include <poll.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <unistd.h>

/* only the sockets this library opened are closed (the caller also "closes" handle 0) */
static char ours[65536];

static int new_socket(void)
{
    int fd = socket(AF_INET, SOCK_STREAM, 0);
    if (fd >= 0 && fd < (int)sizeof ours) ours[fd] = 1;
    return fd;
}

static int close_ours(int fd)
{
    if (fd < 0 || fd >= (int)sizeof ours || !ours[fd]) return 0;
    ours[fd] = 0;
    return close(fd) == 0;
}

static int connect_ms(int fd, const char *ip, int port, int ms)
{
    struct sockaddr_in a;
    struct pollfd p = { fd, POLLOUT, 0 };
    int err = 0;
    socklen_t len = sizeof err;
    memset(&a, 0, sizeof a);
    a.sin_family = AF_INET;
    a.sin_port = htons((unsigned short)port);
    if (inet_pton(AF_INET, ip, &a.sin_addr) != 1) return 0;
    fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) | O_NONBLOCK);
    if (connect(fd, (struct sockaddr *)&a, sizeof a) < 0) {
        if (errno != EINPROGRESS || poll(&p, 1, ms) != 1) return 0;
        getsockopt(fd, SOL_SOCKET, SO_ERROR, &err, &len);
        if (err) return 0;
    }
    fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) & ~O_NONBLOCK);
    return 1;
}

static int send_all(int fd, const char *buf, int length)
{
    int n = (int)strlen(buf) > length ? (int)strlen(buf) : length, sent = 0;
    while (sent < n) {
        int r = (int)send(fd, buf + sent, n - sent, MSG_NOSIGNAL);
        if (r <= 0) return 0;
        sent += r;
    }
    return length;
}

static int recv_ms(int fd, unsigned char *buf, int length, int ms)
{
    struct pollfd p = { fd, POLLIN, 0 };
    int r;
    if (poll(&p, 1, ms) != 1) return 0;
    r = (int)recv(fd, buf, length, 0);
    return r < 0 ? 0 : r;
}

int CreatSocket(int type, int options)
{
    (void)type; (void)options;
    return new_socket();
}

int ConnectTo(int sock, const char *ip, int port, int seconds)
{
    return connect_ms(sock, ip, port, seconds * 1000);
}

int SendComm(int sock, const char *ip, int port, const char *buf, int length, int seconds)
{
    (void)ip; (void)port; (void)seconds;
    return send_all(sock, buf, length);
}

int RecievComm(int sock, const char *ip, int port, unsigned char *buf, int length, int seconds)
{
    (void)ip; (void)port;
    return recv_ms(sock, buf, length, seconds * 1000);
}

int CloseSocket(int sock)
{
    return close_ours(sock);
}

int NetGetStatus(const char *ip, unsigned char *states, int length, int connectSeconds, int readSeconds)
{
    int fd = new_socket(), got = 0;
    if (fd < 0) return -1;
    if (connect_ms(fd, ip, 4000, connectSeconds * 1000) && send_all(fd, "\x1bv", 2) == 2) {
        while (got < length) {
            int r = recv_ms(fd, states + got, length - got, readSeconds * 1000);
            if (r <= 0) break;
            got += r;
        }
    }
    close_ours(fd);
    return got == length ? 1 : -1;
}

int OpenPort(const char *ip, int port, int ms)
{
    int fd = new_socket();
    if (fd < 0) return -1;
    if (!connect_ms(fd, ip, port, ms)) { close_ours(fd); return -1; }
    return fd;
}

int WritePort(int device, const char *buf, int length, int ms)
{
    (void)ms;
    return send_all(device, buf, length);
}

int ReadPort(int device, unsigned char *buf, int length, int ms)
{
    return recv_ms(device, buf, length, ms);
}

int ClosePort(int device)
{
    return close_ours(device);
}

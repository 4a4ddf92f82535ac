#!/usr/bin/env python3
"""Stand-in of the ERP's API and machine-hub servers, for runs and tests.

The ERP's real servers cannot be had.  This small server replaces them for
local runs and automated tests.  It was written from the project's callers
only (001_CoreApiDrivers: ServerDriver, WebDriver, WebHubDriver and their
Request/Response entities) and from the public ASP.NET SignalR 2 protocol.

It offers, on 127.0.0.1 only:

* the JSON API: POST /api/<Name>, answered 200 with {"Ok": true,
  "Msg": "<Name> received", ...fields computed from the request};
* a SignalR 2 (ASP.NET, not Core) endpoint at /signalr for the hub
  "MachineHub", long-polling transport (the one the .NET client
  Microsoft.AspNet.SignalR.Client 2.4.2 settles on here);
* a control API under /control/ so runs and tests can see what was received,
  push hub commands, inject failures and drop hub connections.

Usage:  python3 erp_server.py --port 5080     (--port 0 picks a free port)
The first stdout line is "listening 127.0.0.1:PORT".
Standard library only.
"""

import argparse
import json
import sys
import threading
import time
import uuid
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HOST = "127.0.0.1"
HUB_NAME = "MachineHub"
PRINT_METHOD = "receiveCommandPrintToMachine"

# API paths (lower-cased for lookup; ASP.NET routing is case-insensitive).
# Each maps to a function computing the extra answer fields from the request.
PLAIN_APIS = [
    "ResetConfigByCompany", "ResetConfigByCore", "SendNewLabel",
    "ResetGlobalConfig", "ReloadUser", "ReloadPermissionOfUser",
    "ReloadPermisionsOfCompany", "SendNotificationByPermissions",
    "PushNotification", "Test", "PushPurchaseOrderStyleToBoardOnline",
    "FIM_Client_ResetOK", "FIM_Client_PrintRollResult",
]


def now_iso():
    return datetime.now(timezone.utc).isoformat(timespec="milliseconds")


def get_ci(obj, name, default=None):
    """Case-insensitive field lookup (Json.NET binds names case-insensitively)."""
    if not isinstance(obj, dict):
        return default
    if name in obj:
        return obj[name]
    low = name.lower()
    for k, v in obj.items():
        if isinstance(k, str) and k.lower() == low:
            return v
    return default


class State:
    """All server state, guarded by one lock/condition."""

    def __init__(self, poll_timeout, disconnect_timeout, idle_limit):
        self.cond = threading.Condition()
        self.poll_timeout = poll_timeout
        self.disconnect_timeout = disconnect_timeout
        self.idle_limit = idle_limit
        self.clear_api()
        # hub side
        self.hub_conns = {}          # token -> HubConn
        self.dead_tokens = set()     # dropped / aborted / expired tokens
        self.connections_made = 0    # successful transport connects
        self.negotiations = 0

    def clear_api(self):
        self.received = []           # recorded /api/ requests
        self.fails = {}              # lower path -> [status, remaining]
        self.pending_resets = set()  # MachineCodes whose next Set gets RequireReset
        self.machines = {}           # MachineCode -> info dict
        self.menus = {}              # CompanyId(str) -> {"MenuInfo":..., "MaxPerInLine":...}

    # -- failure injection ---------------------------------------------
    def take_failure(self, path):
        """Return an injected status for this path (consuming one), or None."""
        key = path.strip("/").lower()
        with self.cond:
            f = self.fails.get(key)
            if not f:
                return None
            status, remaining = f
            if remaining <= 1:
                del self.fails[key]
            else:
                f[1] = remaining - 1
            return status


class HubConn:
    def __init__(self, token, conn_id, query, hubs):
        self.token = token
        self.id = conn_id
        self.query = query                  # dict of first values
        self.hubs = hubs
        self.created = time.time()
        self.last_seen = self.created
        self.transport = None
        self.connected = False              # transport connect done
        self.started = False                # /start done
        self.dropped = False
        self.polling = 0                    # pending poll requests
        self.messages = []                  # [(seq, message)]
        self.next_seq = 1
        self.invocations = []               # hub calls sent by the client

    def alive(self, idle_limit):
        if self.dropped or not self.connected:
            return False
        return self.polling > 0 or time.time() - self.last_seen < idle_limit

    def describe(self, idle_limit):
        return {
            "c": self.query.get("c"),
            "m": self.query.get("m"),
            "query": self.query,
            "connectionId": self.id,
            "connectionToken": self.token,
            "transport": self.transport,
            "started": self.started,
            "connected": self.alive(idle_limit),
            "pendingMessages": len(self.messages),
            "invocations": self.invocations,
            "since": datetime.fromtimestamp(self.created, timezone.utc).isoformat(timespec="milliseconds"),
        }


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"      # keep-alive and "Expect: 100-continue"
    server_version = "ErpStandIn/1.0"
    sys_version = ""
    state = None                        # set in main()
    quiet = False

    # -- plumbing -------------------------------------------------------
    def log_message(self, fmt, *args):
        if not self.quiet:
            sys.stderr.write("%s %s\n" % (now_iso(), fmt % args))

    def read_body(self):
        """Read a Content-Length or a chunked body (Mono's HttpClient sends chunked)."""
        te = (self.headers.get("Transfer-Encoding") or "").lower()
        if "chunked" in te:
            parts = []
            while True:
                line = self.rfile.readline(65537)
                if not line:
                    break
                size = int(line.split(b";", 1)[0].strip() or b"0", 16)
                if size == 0:
                    # trailers until the empty line
                    while True:
                        t = self.rfile.readline(65537)
                        if not t or t in (b"\r\n", b"\n"):
                            break
                    break
                parts.append(self.rfile.read(size))
                self.rfile.readline(65537)  # CRLF after the chunk
            return b"".join(parts)
        length = int(self.headers.get("Content-Length") or 0)
        return self.rfile.read(length) if length > 0 else b""

    def send_json(self, status, obj):
        data = json.dumps(obj).encode("utf-8")
        self.send_raw(status, data, "application/json; charset=utf-8")

    def send_raw(self, status, data, ctype="text/plain; charset=utf-8"):
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.send_header("Cache-Control", "no-cache")
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(data)
        self.wfile.flush()

    def do_GET(self):
        self.dispatch()

    def do_POST(self):
        self.dispatch()

    def do_PUT(self):
        self.dispatch()

    def do_DELETE(self):
        self.dispatch()

    def dispatch(self):
        url = urlsplit(self.path)
        path = url.path
        query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        try:
            body = self.read_body()
        except (ValueError, OSError) as e:
            self.send_json(400, {"Ok": False, "Msg": "bad request body: %s" % e})
            return
        low = path.lower().rstrip("/")
        try:
            if low.startswith("/control/") or low == "/control":
                self.handle_control(low, query, body)
            elif low.startswith("/api/"):
                self.handle_api(path, body)
            elif low == "/signalr" or low.startswith("/signalr/"):
                # HubConnection(url) appends "/signalr" to its url by default, so a
                # client given "<server>/signalr" asks for /signalr/signalr/<op>:
                # serve the endpoint under any number of "/signalr" prefixes.
                prefix = ""
                while low == "/signalr" or low.startswith("/signalr/"):
                    prefix += "/signalr"
                    low = low[len("/signalr"):]
                self.handle_signalr(prefix, low.strip("/"), query, body)
            else:
                self.send_json(404, {"Ok": False, "Msg": "no such path: %s" % path})
        except (BrokenPipeError, ConnectionResetError):
            pass
        except (ValueError, TypeError) as e:
            self.send_json(400, {"Ok": False, "Msg": "bad request: %s" % e})
        except Exception as e:  # keep serving; tell the caller what went wrong
            self.log_message("error in %s: %r", self.path, e)
            self.send_json(500, {"Ok": False, "Msg": "stand-in server error: %r" % e})

    # -- API ------------------------------------------------------------
    def handle_api(self, path, body):
        st = self.state
        name = path.strip("/")[4:]          # after "api/"
        rec_path = "api/" + name
        entry = {"path": rec_path, "method": self.command, "body": None,
                 "time": now_iso(), "t": time.time()}
        text = body.decode("utf-8", "replace")
        try:
            req = json.loads(text) if text.strip() else None
        except ValueError:
            req = None
            entry["raw"] = text
        entry["body"] = req

        status, answer = self.compute_api(name, req, entry)
        injected = st.take_failure(rec_path)
        if injected is not None:
            status = injected
            answer = {"Ok": False, "Msg": "%s failed (injected status %d)" % (name, injected)}
        entry["status"] = status
        with st.cond:
            st.received.append(entry)
        self.send_json(status, answer)

    def compute_api(self, name, req, entry):
        st = self.state
        key = name.lower()
        if self.command != "POST":
            return 405, {"Ok": False, "Msg": "%s expects POST" % name}
        if "raw" in entry:
            return 400, {"Ok": False, "Msg": "%s: body is not JSON" % name}
        answer = {"Ok": True, "Msg": "%s received" % name}
        if key in (n.lower() for n in PLAIN_APIS):
            if key == "fim_client_resetok":
                code = get_ci(req, "MachineCode")
                if code is not None:
                    with st.cond:
                        m = st.machines.setdefault(str(code), {"MachineCode": str(code)})
                        m["ResetOkCount"] = m.get("ResetOkCount", 0) + 1
                        m["LastResetOk"] = now_iso()
            elif key == "fim_client_printrollresult":
                code = get_ci(req, "MachineCode")
                if code is not None:
                    with st.cond:
                        m = st.machines.setdefault(str(code), {"MachineCode": str(code)})
                        m["LastPrintRollResult"] = {"Ok": get_ci(req, "Ok"),
                                                    "ErrorMessage": get_ci(req, "ErrorMessage"),
                                                    "Roll": get_ci(req, "Roll")}
            return 200, answer
        if key == "appmenuconfig":
            company = get_ci(req, "CompanyId", 0)
            with st.cond:
                stored = st.menus.get(str(company))
            answer["MenuInfo"] = stored["MenuInfo"] if stored else {}
            answer["MaxPerInLine"] = stored["MaxPerInLine"] if stored else 1
            return 200, answer
        if key == "fim_client_set":
            code = get_ci(req, "MachineCode")
            code = "" if code is None else str(code)
            with st.cond:
                m = st.machines.setdefault(code, {"MachineCode": code})
                m["Value"] = get_ci(req, "Value")
                m["UserKey"] = get_ci(req, "UserKey")
                m["SetCount"] = m.get("SetCount", 0) + 1
                m["LastSet"] = now_iso()
                require = code in st.pending_resets
                st.pending_resets.discard(code)
            answer["RequireReset"] = require
            return 200, answer
        return 404, {"Ok": False, "Msg": "unknown API: api/%s" % name}

    # -- control ----------------------------------------------------------
    def handle_control(self, low, query, body):
        st = self.state
        what = low[len("/control/"):] if low.startswith("/control/") else ""
        req = {}
        if body.strip():
            try:
                req = json.loads(body.decode("utf-8"))
            except ValueError:
                self.send_json(400, {"ok": False, "error": "body is not JSON"})
                return
        if not isinstance(req, dict):
            req = {}

        if what == "received" and self.command == "GET":
            want = (query.get("path") or "").strip("/").lower()
            with st.cond:
                items = [e for e in st.received if not want or e["path"].lower() == want]
                items = [dict(e) for e in items]
            self.send_json(200, {"count": len(items), "requests": items})
        elif what == "clear" and self.command == "POST":
            with st.cond:
                n = len(st.received)
                st.clear_api()
            self.send_json(200, {"ok": True, "cleared": n})
        elif what == "reset" and self.command == "POST":
            code = get_ci(req, "MachineCode")
            if code is None:
                self.send_json(400, {"ok": False, "error": "MachineCode is required"})
                return
            with st.cond:
                st.pending_resets.add(str(code))
                pending = sorted(st.pending_resets)
            self.send_json(200, {"ok": True, "MachineCode": str(code), "pendingResets": pending})
        elif what == "fail" and self.command == "POST":
            path = get_ci(req, "path")
            if not path:
                self.send_json(400, {"ok": False, "error": "path is required"})
                return
            status = int(get_ci(req, "status", 500))
            count = int(get_ci(req, "count", 1))
            key = str(path).strip("/").lower()
            with st.cond:
                if count > 0:
                    st.fails[key] = [status, count]
                else:
                    st.fails.pop(key, None)
            self.send_json(200, {"ok": True, "path": key, "status": status, "count": max(count, 0)})
        elif what == "menu" and self.command == "POST":
            company = get_ci(req, "CompanyId")
            if company is None:
                self.send_json(400, {"ok": False, "error": "CompanyId is required"})
                return
            menu = get_ci(req, "MenuInfo", {})
            per = get_ci(req, "MaxPerInLine", 1)
            with st.cond:
                st.menus[str(company)] = {"MenuInfo": menu if menu is not None else {},
                                          "MaxPerInLine": int(per if per is not None else 1)}
            self.send_json(200, {"ok": True, "CompanyId": company})
        elif what == "machines" and self.command == "GET":
            with st.cond:
                out = {k: dict(v, PendingReset=k in st.pending_resets)
                       for k, v in st.machines.items()}
                for k in st.pending_resets:
                    out.setdefault(k, {"MachineCode": k, "PendingReset": True})
            self.send_json(200, {"machines": out})
        elif what == "print" and self.command == "POST":
            if "Data" not in req and "data" not in req:
                self.send_json(400, {"ok": False, "error": "Data is required"})
                return
            data = get_ci(req, "Data")
            n = self.push_to_all(PRINT_METHOD, [data], get_ci(req, "MachineCode"))
            self.send_json(200, {"ok": True, "clients": n})
        elif what == "drop" and self.command == "POST":
            with st.cond:
                n = 0
                for c in list(st.hub_conns.values()):
                    if c.connected and not c.dropped:
                        n += 1
                    self.kill_conn(c)
                st.cond.notify_all()
            self.send_json(200, {"ok": True, "dropped": n})
        elif what == "hub" and self.command == "GET":
            with st.cond:
                self.expire()
                clients = [c.describe(st.idle_limit) for c in st.hub_conns.values()
                           if c.alive(st.idle_limit)]
                self.send_json(200, {"clients": clients,
                                     "count": len(clients),
                                     "connectionsMade": st.connections_made,
                                     "negotiations": st.negotiations})
        else:
            self.send_json(404, {"ok": False, "error": "unknown control request %s %s"
                                 % (self.command, low)})

    # -- SignalR 2 --------------------------------------------------------
    def kill_conn(self, c):
        """Caller holds the lock.  Forget a connection; its token is refused later."""
        c.dropped = True
        self.state.dead_tokens.add(c.token)
        self.state.hub_conns.pop(c.token, None)

    def expire(self):
        """Caller holds the lock.  Drop connections whose client went away silently."""
        st = self.state
        for c in list(st.hub_conns.values()):
            idle = time.time() - c.last_seen
            if c.polling == 0 and idle > max(st.idle_limit, st.disconnect_timeout):
                self.kill_conn(c)

    def push_to_all(self, method, args, machine=None):
        st = self.state
        msg = {"H": HUB_NAME, "M": method, "A": args}
        n = 0
        with st.cond:
            self.expire()
            for c in st.hub_conns.values():
                if not c.alive(st.idle_limit):
                    continue
                if machine is not None and c.query.get("m") != str(machine):
                    continue
                c.messages.append((c.next_seq, msg))
                c.next_seq += 1
                n += 1
            st.cond.notify_all()
        return n

    def handle_signalr(self, prefix, op, query, body):
        st = self.state
        injected = st.take_failure("signalr/" + op)
        if injected is not None:
            self.send_raw(injected, ("injected failure for signalr/%s" % op).encode())
            return

        if op == "negotiate":
            hubs, err = self.parse_hubs(query)
            if err:
                self.send_raw(400, err.encode())
                return
            token = uuid.uuid4().hex
            conn_id = str(uuid.uuid4())
            user_query = {k: v for k, v in query.items()
                          if k not in ("clientProtocol", "connectionData", "transport",
                                       "connectionToken", "messageId", "groupsToken", "tid", "_")}
            with st.cond:
                st.negotiations += 1
                st.hub_conns[token] = HubConn(token, conn_id, user_query, hubs)
            self.send_json(200, {
                "Url": prefix,
                "ConnectionToken": token,
                "ConnectionId": conn_id,
                "KeepAliveTimeout": 20.0,
                "DisconnectTimeout": float(st.disconnect_timeout),
                "ConnectionTimeout": float(st.poll_timeout),
                "TryWebSockets": False,
                # the client requires this to equal the version it asked for
                "ProtocolVersion": query.get("clientProtocol") or "1.5",
                "TransportConnectTimeout": 5.0,
                "LongPollDelay": 0.0,
            })
            return
        if op == "ping":
            self.send_json(200, {"Response": "pong"})
            return

        token = query.get("connectionToken")
        transport = query.get("transport")
        with st.cond:
            c = st.hub_conns.get(token) if token else None
            if c is not None:
                c.last_seen = time.time()

        if op in ("connect", "reconnect", "poll"):
            if transport != "longPolling":
                # serverSentEvents / webSockets / foreverFrame are not offered:
                # fail fast so the client's auto transport falls back to long polling.
                self.send_raw(400, ("transport %s is not supported by this stand-in; "
                                    "use longPolling" % transport).encode())
                return
            if c is None:
                # dropped / aborted / unknown token: refuse it.  (The .NET client
                # 2.4.2 ignores {"D":1} on long polling, so an error status is what
                # makes it give the connection up: it tries /reconnect until its
                # DisconnectTimeout runs out, then closes and raises Closed.)
                self.send_raw(403, b"unknown or dropped connectionToken")
                return
            if op == "connect":
                with st.cond:
                    if not c.connected:
                        st.connections_made += 1
                    c.connected = True
                    c.transport = transport
                    cursor = str(c.next_seq - 1)
                self.send_json(200, {"C": cursor, "S": 1, "M": []})
                return
            self.long_poll(c, query, hold=(op == "poll"))
            return

        if op == "start":
            if c is None:
                self.send_raw(403, b"unknown or dropped connectionToken")
                return
            with st.cond:
                c.started = True
            self.send_json(200, {"Response": "started"})
            return

        if op == "send":
            if c is None:
                self.send_raw(403, b"unknown or dropped connectionToken")
                return
            form = parse_qs(body.decode("utf-8", "replace"), keep_blank_values=True)
            raw = (form.get("data") or [""])[0]
            try:
                inv = json.loads(raw)
            except ValueError:
                self.send_raw(400, b"data is not JSON")
                return
            with st.cond:
                c.invocations.append({"time": now_iso(), "invocation": inv})
                del c.invocations[:-50]
            if isinstance(inv, dict) and "I" in inv:
                self.send_json(200, {"I": str(inv["I"])})
            else:
                self.send_json(200, {})
            return

        if op == "abort":
            if c is not None:
                with st.cond:
                    self.kill_conn(c)
                    st.cond.notify_all()
            self.send_raw(200, b"")
            return

        self.send_raw(404, ("no such SignalR request: %s" % op).encode())

    def parse_hubs(self, query):
        raw = query.get("connectionData")
        if not raw:
            return [], None
        try:
            data = json.loads(raw)
        except ValueError:
            return None, "connectionData is not JSON"
        hubs = []
        for h in data if isinstance(data, list) else []:
            name = str(get_ci(h, "Name", ""))
            if name.lower() != HUB_NAME.lower():
                return None, "'%s' Hub could not be resolved." % name
            hubs.append(name)
        return hubs, None

    def long_poll(self, c, query, hold):
        """Answer a poll/reconnect with the messages after messageId, holding polls."""
        st = self.state
        try:
            after = int(query.get("messageId") or 0)
        except ValueError:
            after = 0
        deadline = time.time() + (st.poll_timeout if hold else 0)
        with st.cond:
            c.polling += 1
            try:
                # messages up to the cursor were received by the client
                c.messages = [(s, m) for s, m in c.messages if s > after]
                while not c.dropped and not c.messages:
                    left = deadline - time.time()
                    if left <= 0:
                        break
                    st.cond.wait(left)
                c.last_seen = time.time()
                if c.dropped:
                    answer = None
                else:
                    msgs = [m for _, m in c.messages]
                    answer = {"C": str(c.next_seq - 1 if msgs else max(after, 0)), "M": msgs}
            finally:
                c.polling -= 1
        if answer is None:
            self.send_raw(403, b"connection was dropped by the server")
        else:
            self.send_json(200, answer)


def main(argv=None):
    ap = argparse.ArgumentParser(description="Stand-in of the ERP's API and machine-hub servers")
    ap.add_argument("--port", type=int, default=5080, help="TCP port on 127.0.0.1 (0 = pick a free one)")
    ap.add_argument("--poll-timeout", type=float, default=15.0,
                    help="seconds a SignalR long poll is held when there is nothing to send")
    ap.add_argument("--disconnect-timeout", type=float, default=10.0,
                    help="DisconnectTimeout given to SignalR clients (seconds)")
    ap.add_argument("--quiet", action="store_true", help="no request log on stderr")
    args = ap.parse_args(argv)

    Handler.state = State(args.poll_timeout, args.disconnect_timeout,
                          idle_limit=args.poll_timeout + 10.0)
    Handler.quiet = args.quiet
    server = ThreadingHTTPServer((HOST, args.port), Handler)
    server.daemon_threads = True
    port = server.server_address[1]
    sys.stdout.write("listening %s:%d\n" % (HOST, port))
    sys.stdout.flush()
    try:
        server.serve_forever(poll_interval=0.5)
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()

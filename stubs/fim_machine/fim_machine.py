#!/usr/bin/env python3
"""fim_machine.py - a stand-in of the fabric inspection machine for runs and tests.

Not product code. It plays the machine's Modbus RTU slave on a serial line, written from what the
callers in 005_CoreLocalhostLibraries expect (ModbusCenter.cs, ModbusRequest.cs, PortReader.cs,
LocalhostClient.cs): the client polls function 04 (read input registers; defaults slave 2, start
1000, count 10) and reads the counter from positions 3 and 5 of the reply; on a reset it sends
function 06 (write single register; slave 2, address 0x3E, value 0) followed by ONE EXTRA 0x00
byte after the CRC, and expects the 8-byte echo.

Sub-commands (standard library only):
  serve   answer requests on a tty (normally the socat pty end made by start.sh)
  set     change register values in the state file while `serve` runs
  show    print the state file
  client  send one 04 and one 06 request from Python and print the replies (a quick check
          without Mono)

Register values are kept in a JSON state file (default /tmp/fim/state.json):
  {"registers": {"3": 120, "5": 7}, "step": {}, "mute": false, "delay_ms": 0}
"registers" maps a POSITION in the 04 reply (offset from the requested start, 0-based) to a value
(-32768..65535); missing positions read 0. `serve` re-reads the file whenever it changed, so
edit it, or use `fim_machine.py set 3=130 5=7`, while it runs. "step" adds a value to a position
after every 04 reply (e.g. {"3": 1} makes the counter grow), "mute" makes the machine silent,
"delay_ms" delays each reply. A 06 write to the reset address (default 0x3E) sets the counter
positions (default 3 and 5) to 0 and writes that back to the state file.

Every request and reply is logged as a hex line to stdout (flushed) and to --log if given.
Frames with a bad CRC, for another slave, or with an unknown function are logged and ignored.
"""

import argparse
import contextlib
import datetime
import errno
import fcntl
import json
import os
import select
import signal
import sys
import termios
import time
import tty

DEFAULT_DIR = os.environ.get("FIM_DIR", "/tmp/fim")
DEFAULT_STATE = os.path.join(DEFAULT_DIR, "state.json")


# --------------------------------------------------------------------------- Modbus helpers

def crc16_modbus(data):
    """CRC-16/Modbus: reflected poly 0xA001, init 0xFFFF. Sent low byte first."""
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def with_crc(body):
    c = crc16_modbus(body)
    return bytes(body) + bytes((c & 0xFF, c >> 8))


def crc_ok(frame):
    return len(frame) >= 3 and crc16_modbus(frame[:-2]) == (frame[-2] | frame[-1] << 8)


def hexs(data):
    return " ".join("%02X" % b for b in data)


def parse_int(text):
    return int(str(text).strip(), 0)


def parse_assignments(items):
    """'3=120,5=7' or ['3=120', '5=7'] -> {3: 120, 5: 7}."""
    out = {}
    if isinstance(items, str):
        items = [items]
    for item in items or []:
        for part in str(item).replace(";", ",").split(","):
            part = part.strip()
            if not part:
                continue
            if "=" not in part:
                raise ValueError("expected POSITION=VALUE, got %r" % part)
            k, v = part.split("=", 1)
            pos, val = parse_int(k), parse_int(v)
            if pos < 0 or pos > 124:
                raise ValueError("position %d out of range 0..124" % pos)
            if val < -32768 or val > 65535:
                raise ValueError("value %d out of range -32768..65535" % val)
            out[pos] = val
    return out


# --------------------------------------------------------------------------- state file

def empty_state():
    return {"registers": {}, "step": {}, "mute": False, "delay_ms": 0}


def normalise(raw):
    st = empty_state()
    if isinstance(raw, dict):
        for key in ("registers", "step"):
            src = raw.get(key) or {}
            if isinstance(src, dict):
                st[key] = {int(k): int(v) for k, v in src.items()}
        st["mute"] = bool(raw.get("mute", False))
        st["delay_ms"] = int(raw.get("delay_ms", 0) or 0)
    return st


@contextlib.contextmanager
def state_lock(path):
    """Serialises read-modify-write of the state file between `serve` and `set`."""
    fd = os.open(path + ".lock", os.O_RDWR | os.O_CREAT, 0o644)
    try:
        fcntl.flock(fd, fcntl.LOCK_EX)
        yield
    finally:
        fcntl.flock(fd, fcntl.LOCK_UN)
        os.close(fd)


def read_state(path):
    try:
        with open(path, "r", encoding="utf-8") as f:
            text = f.read()
    except FileNotFoundError:
        return empty_state()
    if not text.strip():
        return empty_state()
    return normalise(json.loads(text))


def write_state(path, st):
    d = os.path.dirname(os.path.abspath(path))
    os.makedirs(d, exist_ok=True)
    tmp = "%s.tmp.%d" % (path, os.getpid())
    data = {
        "registers": {str(k): v for k, v in sorted(st["registers"].items())},
        "step": {str(k): v for k, v in sorted(st["step"].items())},
        "mute": st["mute"],
        "delay_ms": st["delay_ms"],
    }
    with open(tmp, "w", encoding="utf-8") as f:
        json.dump(data, f, indent=2)
        f.write("\n")
    os.replace(tmp, path)


def file_sig(path):
    try:
        s = os.stat(path)
        return (s.st_ino, s.st_mtime_ns, s.st_size)
    except FileNotFoundError:
        return None


class Machine:
    def __init__(self, args, log):
        self.args = args
        self.log = log
        self.state_path = args.state
        self.sig = None
        self.state = empty_state()
        self.counters = [int(x) for x in str(args.counters).split(",") if x.strip()]

    # state -----------------------------------------------------------------
    def refresh(self):
        """Re-read the state file if it changed since the last read/write."""
        if not self.state_path:
            return
        sig = file_sig(self.state_path)
        if sig == self.sig:
            return
        try:
            with state_lock(self.state_path):
                self.state = read_state(self.state_path)
                self.sig = file_sig(self.state_path)
            self.log("STATE reloaded: registers=%s step=%s mute=%s delay_ms=%s" % (
                fmt_regs(self.state["registers"]), fmt_regs(self.state["step"]),
                self.state["mute"], self.state["delay_ms"]))
        except (ValueError, OSError) as e:
            self.log("STATE not read (%s); keeping the previous values" % e)
            self.sig = sig

    def modify(self, fn):
        """Apply fn to the state and write it back (under the lock, on the latest file)."""
        if self.state_path:
            with state_lock(self.state_path):
                if file_sig(self.state_path) != self.sig:
                    try:
                        self.state = read_state(self.state_path)
                    except ValueError:
                        pass
                fn(self.state)
                write_state(self.state_path, self.state)
                self.sig = file_sig(self.state_path)
        else:
            fn(self.state)

    # requests --------------------------------------------------------------
    def handle(self, frame):
        """frame: 8 bytes with a valid CRC. Returns the reply bytes or None."""
        slave, fn = frame[0], frame[1]
        a = frame[2] << 8 | frame[3]
        b = frame[4] << 8 | frame[5]
        if self.args.slave and slave != self.args.slave:
            self.log("IGNORED slave %d (this machine is slave %d)" % (slave, self.args.slave))
            return None
        self.refresh()
        if self.state["mute"]:
            self.log("MUTE no reply (state file has \"mute\": true)")
            return None
        if fn == 0x04:
            if b < 1 or b > 125:
                self.log("fn04 count %d out of 1..125 -> exception 03" % b)
                return with_crc(bytes((slave, 0x84, 0x03)))
            regs = self.state["registers"]
            vals = [regs.get(i, 0) & 0xFFFF for i in range(b)]
            body = bytearray((slave, 0x04, 2 * b))
            for v in vals:
                body += bytes((v >> 8, v & 0xFF))
            self.log("fn04 read input registers start=%d count=%d -> %s" % (
                a, b, ",".join(str(v - 0x10000 if v & 0x8000 else v) for v in vals)))
            if self.state["step"]:
                def step(st):
                    for pos, inc in st["step"].items():
                        v = st["registers"].get(pos, 0) + inc
                        st["registers"][pos] = ((v + 32768) % 65536) - 32768
                self.modify(step)
            return with_crc(body)
        if fn == 0x06:
            if a == self.args.reset_address:
                def reset(st):
                    for pos in self.counters:
                        st["registers"][pos] = 0
                self.modify(reset)
                self.log("fn06 write register 0x%04X=%d: counter reset, positions %s set to 0" % (
                    a, b, ",".join(map(str, self.counters))))
            else:
                self.log("fn06 write register 0x%04X=%d (no effect in this stand-in)" % (a, b))
            return bytes(frame[:8])
        self.log("IGNORED unknown function 0x%02X" % fn)
        return None


def fmt_regs(d):
    return "{" + ",".join("%d=%d" % (k, v) for k, v in sorted(d.items())) + "}"


# --------------------------------------------------------------------------- serve

class Logger:
    def __init__(self, path):
        self.f = open(path, "a", encoding="utf-8") if path else None

    def __call__(self, msg):
        line = "%s %s" % (datetime.datetime.now().isoformat(timespec="milliseconds"), msg)
        print(line, flush=True)
        if self.f:
            self.f.write(line + "\n")
            self.f.flush()


def open_tty(path):
    fd = os.open(path, os.O_RDWR | os.O_NOCTTY | os.O_NONBLOCK)
    if os.isatty(fd):
        tty.setraw(fd, termios.TCSANOW)
        attrs = termios.tcgetattr(fd)
        attrs[3] &= ~(termios.ECHO | termios.ECHONL | termios.ICANON | termios.ISIG | termios.IEXTEN)
        termios.tcsetattr(fd, termios.TCSANOW, attrs)
    return fd


def write_all(fd, data):
    view = memoryview(data)
    while view:
        try:
            n = os.write(fd, view)
            view = view[n:]
        except BlockingIOError:
            select.select([], [fd], [], 1.0)


def serve(args):
    log = Logger(args.log)
    m = Machine(args, log)
    if args.state:
        initial = parse_assignments(args.registers) if args.registers else {}
        steps = parse_assignments(args.step) if args.step else {}

        def init(st):
            st["registers"].update(initial)
            st["step"].update(steps)
            if args.reset_state:
                st["registers"] = dict(initial)
                st["step"] = dict(steps)
                st["mute"] = False
                st["delay_ms"] = 0
        m.modify(init)
    else:
        m.state["registers"].update(parse_assignments(args.registers) if args.registers else {})
        m.state["step"].update(parse_assignments(args.step) if args.step else {})

    stop = {"flag": False}

    def on_signal(signum, _frame):
        stop["flag"] = True
    signal.signal(signal.SIGTERM, on_signal)
    signal.signal(signal.SIGINT, on_signal)

    fd = open_tty(args.port)
    log("READY port=%s slave=%s reset_address=0x%04X counters=%s state=%s registers=%s" % (
        args.port, args.slave or "any", args.reset_address, args.counters,
        args.state or "-", fmt_regs(m.state["registers"])))

    buf = bytearray()
    last_rx = 0.0
    after06 = False
    gap = args.gap_ms / 1000.0
    rc = 0

    def reply(frame):
        log("RX %s" % hexs(frame))
        out = m.handle(frame)
        if out is not None:
            if m.state["delay_ms"] > 0:
                time.sleep(m.state["delay_ms"] / 1000.0)
            write_all(fd, out)
            log("TX %s" % hexs(out))

    def parse(flush):
        """Take whole frames off buf; with flush (a silent gap passed) also drop what is left."""
        nonlocal after06
        while buf:
            if after06 and buf[0] == 0x00:
                log("RX %s (extra byte after the 06 request, ignored)" % hexs(buf[:1]))
                del buf[:1]
                after06 = False
                continue
            after06 = False
            if len(buf) >= 8 and crc_ok(buf[:8]):
                frame = bytes(buf[:8])
                del buf[:8]
                reply(frame)
                after06 = frame[1] == 0x06
                continue
            if not flush:
                return
            # Silent gap with no valid frame at the front: find the next valid frame, if any.
            k = next((i for i in range(1, len(buf) - 7) if crc_ok(buf[i:i + 8])), None)
            junk = bytes(buf[:k]) if k is not None else bytes(buf)
            if k is not None:
                reason = "stray bytes before a frame"
            else:
                reason = "bad CRC" if len(junk) >= 8 else "incomplete frame"
            if len(junk) >= 4 and len(junk) != 8 and crc_ok(junk):
                reason = "unknown function 0x%02X (frame of %d bytes)" % (junk[1], len(junk))
            log("RX %s (%s, ignored)" % (hexs(junk), reason))
            del buf[:len(junk)]

    try:
        while not stop["flag"]:
            timeout = gap if buf else 0.5
            try:
                r, _, x = select.select([fd], [], [fd], timeout)
            except InterruptedError:
                continue
            if r or x:
                try:
                    data = os.read(fd, 4096)
                except BlockingIOError:
                    continue
                except OSError as e:
                    if e.errno == errno.EIO:
                        log("HANGUP the other end of %s is gone (socat stopped); exiting" % args.port)
                        rc = 3
                        break
                    raise
                if not data:
                    log("HANGUP end of file on %s (socat stopped); exiting" % args.port)
                    rc = 3
                    break
                buf += data
                last_rx = time.monotonic()
                parse(False)
            elif buf and time.monotonic() - last_rx >= gap:
                parse(True)
    finally:
        os.close(fd)
        log("STOPPED")
    return rc


# --------------------------------------------------------------------------- set / show / client

def cmd_set(args):
    values = parse_assignments(args.values)
    steps = parse_assignments(args.step) if args.step else None
    with state_lock(args.state):
        st = read_state(args.state)
        if args.clear:
            st["registers"] = {}
        st["registers"].update(values)
        if steps is not None:
            st["step"] = steps
        if args.mute is not None:
            st["mute"] = args.mute == "on"
        if args.delay_ms is not None:
            st["delay_ms"] = args.delay_ms
        write_state(args.state, st)
    print("state %s: registers=%s step=%s mute=%s delay_ms=%s" % (
        args.state, fmt_regs(st["registers"]), fmt_regs(st["step"]), st["mute"], st["delay_ms"]))
    return 0


def cmd_show(args):
    st = read_state(args.state)
    print("state %s: registers=%s step=%s mute=%s delay_ms=%s" % (
        args.state, fmt_regs(st["registers"]), fmt_regs(st["step"]), st["mute"], st["delay_ms"]))
    return 0


def cmd_client(args):
    """Acts like ModbusCenter.SendC04 / SendC06 from Python (no Mono needed)."""
    fd = open_tty(args.port)
    rc = 0
    try:
        def exchange(req, want):
            termios.tcflush(fd, termios.TCIOFLUSH)
            write_all(fd, req)
            print("TX %s" % hexs(req))
            got = bytearray()
            end = time.monotonic() + args.timeout
            while len(got) < want and time.monotonic() < end:
                r, _, _ = select.select([fd], [], [], max(0.0, end - time.monotonic()))
                if r:
                    got += os.read(fd, 4096)
            print("RX %s" % (hexs(got) or "(nothing)"))
            return bytes(got)

        s, start, count = args.slave, args.start, args.count
        req04 = with_crc(bytes((s, 0x04, start >> 8 & 0xFF, start & 0xFF, count >> 8, count & 0xFF)))
        rep = exchange(req04, 5 + 2 * count)
        if len(rep) == 5 + 2 * count and crc_ok(rep):
            vals = [((rep[3 + 2 * i] << 8 | rep[4 + 2 * i]) ^ 0x8000) - 0x8000 for i in range(count)]
            print("registers %s" % ",".join(map(str, vals)))
        else:
            print("no valid 04 reply")
            rc = 1
        if not args.no_reset:
            a = args.reset_address
            req06 = with_crc(bytes((s, 0x06, a >> 8, a & 0xFF, 0, 0))) + b"\x00"
            rep = exchange(req06, 8)
            ok = rep == req06[:8]
            print("06 echo %s" % ("ok" if ok else "MISSING/WRONG"))
            rc = rc or (0 if ok else 1)
    finally:
        os.close(fd)
    return rc


def main(argv=None):
    p = argparse.ArgumentParser(description=__doc__.split("\n\n")[0],
                                formatter_class=argparse.RawDescriptionHelpFormatter)
    sub = p.add_subparsers(dest="cmd", required=True)

    s = sub.add_parser("serve", help="answer Modbus RTU requests on a tty")
    s.add_argument("--port", default=os.path.join(DEFAULT_DIR, "ttyMachine"),
                   help="tty to answer on (socat's machine end); default %(default)s")
    s.add_argument("--state", default=DEFAULT_STATE,
                   help="JSON state file, re-read when it changes; '' for none; default %(default)s")
    s.add_argument("--registers", help='initial values by reply position, e.g. "3=120,5=7"')
    s.add_argument("--step", help='per-04-request increments by position, e.g. "3=1"')
    s.add_argument("--reset-state", action="store_true",
                   help="start from --registers/--step only, dropping what the state file had")
    s.add_argument("--slave", type=parse_int, default=2, help="slave address answered (0 = any); default 2")
    s.add_argument("--reset-address", type=parse_int, default=0x3E,
                   help="06 address that resets the counters; default 0x3E")
    s.add_argument("--counters", default="3,5",
                   help="reply positions zeroed by the reset; default 3,5 (ModbusCenter.SendCounterValue)")
    s.add_argument("--gap-ms", type=float, default=30.0,
                   help="silence that ends a broken/incomplete frame; default 30")
    s.add_argument("--log", help="also append the log lines to this file")

    t = sub.add_parser("set", help="change the state file (while serve runs)")
    t.add_argument("values", nargs="*", help="POSITION=VALUE ..., e.g. 3=130 5=7")
    t.add_argument("--state", default=DEFAULT_STATE)
    t.add_argument("--clear", action="store_true", help="drop all register values first")
    t.add_argument("--step", help='replace the increments, e.g. "3=1" ("" for none)')
    t.add_argument("--mute", choices=("on", "off"), help="machine silent (on) or answering (off)")
    t.add_argument("--delay-ms", type=int, help="delay before each reply")

    w = sub.add_parser("show", help="print the state file")
    w.add_argument("--state", default=DEFAULT_STATE)

    c = sub.add_parser("client", help="send a 04 and a 06 request like ModbusCenter, print replies")
    c.add_argument("--port", default=os.path.join(DEFAULT_DIR, "ttyClient"))
    c.add_argument("--slave", type=parse_int, default=2)
    c.add_argument("--start", type=parse_int, default=1000)
    c.add_argument("--count", type=parse_int, default=10)
    c.add_argument("--reset-address", type=parse_int, default=0x3E)
    c.add_argument("--no-reset", action="store_true", help="send only the 04 request")
    c.add_argument("--timeout", type=float, default=2.0)

    args = p.parse_args(argv)
    try:
        if args.cmd == "serve":
            if args.state == "":
                args.state = None
            return serve(args)
        if args.cmd == "set":
            return cmd_set(args)
        if args.cmd == "show":
            return cmd_show(args)
        return cmd_client(args)
    except (ValueError, OSError) as e:
        print("fim_machine: %s" % e, file=sys.stderr)
        return 2


if __name__ == "__main__":
    sys.exit(main())

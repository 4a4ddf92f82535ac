#!/usr/bin/env python3
# A stand-in of an SMTP server, written for runs and tests: it takes mail on 127.0.0.1 in plain SMTP (EHLO/HELO,
# AUTH LOGIN or PLAIN, MAIL, RCPT, DATA, RSET, NOOP, QUIT; no TLS), delivers nothing, and records what it received:
# it prints "listening HOST:PORT" first, then one JSON line per message accepted
# ({"ehlo", "user", "password", "from", "to", "data"}).
# Usage: smtp_standin.py [--port 0]   (0: a free port)
import argparse
import base64
import json
import re
import socket
import sys


def address(text):
    found = re.search(r"<([^>]*)>", text)
    return found.group(1) if found else text.split(":", 1)[1].strip()


def decode(text):
    return base64.b64decode(text).decode("utf-8", "replace")


def serve(conn):
    reader = conn.makefile("rb")

    def reply(line):
        conn.sendall((line + "\r\n").encode())

    def read():
        line = reader.readline()
        return None if not line else line.decode("utf-8", "replace").rstrip("\r\n")

    session = {"ehlo": None, "user": None, "password": None}
    message = {"from": None, "to": []}
    reply("220 smtp stand-in ready")
    while True:
        line = read()
        if line is None:
            return
        verb = line.split(" ", 1)[0].upper()
        if verb in ("EHLO", "HELO"):
            session["ehlo"] = line[5:].strip()
            if verb == "HELO":
                reply("250 smtp stand-in")
            else:
                reply("250-smtp stand-in")
                reply("250-AUTH LOGIN PLAIN")
                reply("250 8BITMIME")
        elif verb == "AUTH":
            parts = line.split(" ")
            if parts[1].upper() == "LOGIN":
                reply("334 VXNlcm5hbWU6")
                session["user"] = decode(read())
                reply("334 UGFzc3dvcmQ6")
                session["password"] = decode(read())
            else:
                if len(parts) < 3:
                    reply("334 ")
                    parts.append(read())
                _, session["user"], session["password"] = decode(parts[2]).split("\0")
            reply("235 2.7.0 Authentication successful")
        elif verb == "MAIL":
            message = {"from": address(line), "to": []}
            reply("250 OK")
        elif verb == "RCPT":
            message["to"].append(address(line))
            reply("250 OK")
        elif verb == "DATA":
            reply("354 End data with <CR><LF>.<CR><LF>")
            lines = []
            while True:
                data = read()
                if data is None or data == ".":
                    break
                lines.append(data[1:] if data.startswith("..") else data)
            print(json.dumps(dict(session, **message, data="\r\n".join(lines))), flush=True)
            message = {"from": None, "to": []}
            reply("250 OK queued")
        elif verb == "RSET":
            message = {"from": None, "to": []}
            reply("250 OK")
        elif verb == "NOOP":
            reply("250 OK")
        elif verb == "QUIT":
            reply("221 Bye")
            return
        else:
            reply("502 Command not implemented")


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=0)
    args = parser.parse_args()
    server = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(("127.0.0.1", args.port))
    server.listen(5)
    print("listening %s:%d" % server.getsockname(), flush=True)
    while True:
        conn, _ = server.accept()
        with conn:
            try:
                serve(conn)
            except (OSError, ValueError, IndexError) as error:
                print(json.dumps({"error": str(error)}), file=sys.stderr, flush=True)


if __name__ == "__main__":
    main()

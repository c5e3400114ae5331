#!/usr/bin/env python3
"""Stand-in for the contact-center server (Talvavan), for running and testing the speech service
on a machine without it. Not the server: it speaks only the service's socket protocol, one XML
document per line.

On connect it sends the list of active calls, <Dictionary><Entry Key="CALL" Value="1,2" />...
</Dictionary>. A request <Dictionary> with the keys CallId, Channel, Address and Port starts
sending the audio file of that call channel as RTP (12-byte header, 160-byte payloads every
20 ms, 8 kHz) to Address:Port; Port 0 stops it.

    python3 stubs/talvavan.py --port 9750 --call 5:1,2 --audio 5:1=caller.raw
"""
import argparse
import socket
import struct
import threading
import time
import xml.etree.ElementTree as ET
from xml.sax.saxutils import quoteattr

SENDERS = {}  # (call, channel) -> stop event


def send_rtp(path, address, port, stop):
    with open(path, "rb") as f:
        audio = f.read()
    out = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    for seq, offset in enumerate(range(0, len(audio), 160)):
        if stop.is_set():
            break
        header = struct.pack("!BBHII", 0x80, 0, seq & 0xFFFF, offset, 0x5EEC4)
        out.sendto(header + audio[offset:offset + 160], (address, port))
        time.sleep(0.02)
    out.close()


def handle_request(line):
    entries = {e.get("Key"): e.get("Value") for e in ET.fromstring(line).iter("Entry")}
    key = (int(entries["CallId"]), int(entries["Channel"]))
    port = int(entries["Port"])
    stop = SENDERS.pop(key, None)
    if stop:
        stop.set()
    if port != 0 and key in AUDIO and key[1] in CALLS.get(key[0], []):
        stop = SENDERS[key] = threading.Event()
        threading.Thread(target=send_rtp, args=(AUDIO[key], entries["Address"], port, stop), daemon=True).start()
    print("request", key, entries["Address"], port, flush=True)


def serve(conn):
    entries = "".join('<Entry Key="%d" Value=%s />' % (call, quoteattr(",".join(map(str, channels))))
                      for call, channels in CALLS.items())
    conn.sendall(("<Dictionary>%s</Dictionary>\n" % entries).encode())
    with conn, conn.makefile("r", encoding="utf-8") as reader:
        for line in reader:
            if line.strip():
                handle_request(line)


if __name__ == "__main__":
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=9750)
    parser.add_argument("--call", action="append", default=[], help="active call: CALL:CHANNEL,CHANNEL")
    parser.add_argument("--audio", action="append", default=[], help="audio of a call channel: CALL:CHANNEL=PATH")
    args = parser.parse_args()
    CALLS = {int(c.split(":")[0]): [int(x) for x in c.split(":")[1].split(",")] for c in args.call}
    AUDIO = {}
    for a in args.audio:
        target, path = a.split("=", 1)
        AUDIO[tuple(int(x) for x in target.split(":"))] = path
    server = socket.create_server(("127.0.0.1", args.port))
    while True:
        conn, _ = server.accept()
        threading.Thread(target=serve, args=(conn,), daemon=True).start()

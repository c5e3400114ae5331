#!/usr/bin/env python3
"""Stand-in for the Phonexia speech engine server (SPE 3.10 REST API), for running and testing
the speech service on a machine without the engine. Not the engine: it answers the calls the
project's client makes, with the shapes of the real API.

Each RTP stream gets its own UDP port; the 12-byte RTP header of every packet is stripped and the
payload kept. A voiceprint is a file in the voiceprint folder (file name = voiceprint id). The
verification result of a stream for a voiceprint is computed from the audio really received:
utterance_length = received bytes / 8000 (8 kHz, 8-bit), score = share of equal bytes between the
received audio and the voiceprint file over the shorter of the two (0 when nothing arrived).

    python3 stubs/phonexia.py --port 8600 --user admin --password phonexia --voiceprints DIR
"""
import argparse
import base64
import json
import os
import socket
import threading
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

LOCK = threading.Lock()
SESSIONS = set()
STREAMS = {}  # stream id -> {"socket", "port", "audio"}
TASKS = {}    # task id -> stream id


def receive(stream):
    while True:
        try:
            packet = stream["socket"].recv(65536)
        except OSError:
            return
        with LOCK:
            stream["audio"] += packet[12:]


class Handler(BaseHTTPRequestHandler):
    def reply(self, status, result):
        body = json.dumps({"result": result}).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def fail(self, status, message):
        self.reply(status, {"code": status, "message": message})

    def route(self, method):
        url = urlparse(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        length = int(self.headers.get("Content-Length") or 0)
        if length:
            self.rfile.read(length)
        if method == "POST" and url.path == "/login":
            expected = base64.b64encode(f"{ARGS.user}:{ARGS.password}".encode()).decode()
            if self.headers.get("Authorization") != "Basic " + expected:
                return self.fail(401, "Invalid username or password")
            session = uuid.uuid4().hex
            SESSIONS.add(session)
            return self.reply(200, {"version": 2, "name": "LoginResult", "session": {"id": session}})
        if self.headers.get("X-SessionID") not in SESSIONS:
            return self.fail(401, "Session not found")
        handler = ROUTES.get((method, url.path))
        if handler is None:
            return self.fail(404, "Unknown request " + method + " " + url.path)
        with LOCK:
            status, result = handler(query)
        if status != 200:
            return self.fail(status, result)
        self.reply(200, dict(version=2, **result))

    def do_GET(self):
        self.route("GET")

    def do_POST(self):
        self.route("POST")

    def do_DELETE(self):
        self.route("DELETE")

    def log_message(self, *args):
        pass


def server_info(query):
    return 200, {"name": "ServerInfoResult", "info": {
        "version": ARGS.server_version, "rtp_streams_enabled": True, "http_streams_enabled": False}}


def open_stream(query):
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind(("127.0.0.1", 0))
    stream_id = uuid.uuid4().hex
    stream = STREAMS[stream_id] = {"socket": sock, "port": sock.getsockname()[1], "audio": bytearray()}
    threading.Thread(target=receive, args=(stream,), daemon=True).start()
    return 200, {"name": "StreamResult", "stream": stream_id, "port": stream["port"], "type": "rtp"}


def start_speakerid(query):
    stream_id = query.get("stream_id")
    if stream_id not in STREAMS:
        return 404, "Stream not found"
    task_id = uuid.uuid4().hex
    TASKS[task_id] = stream_id
    return 200, {"name": "StreamTaskInfoResult",
                 "stream_task_info": {"id": task_id, "state": "running", "stream_id": stream_id}}


def speakerid_result(query):
    stream_id = TASKS.get(query.get("task_id"))
    if stream_id is None:
        return 404, "Stream task not found"
    voiceprint = query.get("voiceprint") or ""
    path = os.path.join(ARGS.voiceprints, voiceprint)
    if os.path.basename(voiceprint) != voiceprint or not os.path.isfile(path):
        return 404, "Voiceprint not found"
    with open(path, "rb") as f:
        print_bytes = f.read()
    audio = STREAMS[stream_id]["audio"]
    n = min(len(audio), len(print_bytes))
    score = sum(a == b for a, b in zip(audio[:n], print_bytes[:n])) / n if n else 0.0
    return 200, {"name": "SpeakerIdentificationStreamResult", "utterance_length": len(audio) / 8000,
                 "voiceprint_score": {"id": voiceprint, "score": score}}


def close_stream(query):
    stream = STREAMS.pop(query.get("stream_id"), None)
    if stream is None:
        return 404, "Stream not found"
    stream["socket"].close()
    for task_id in [t for t, s in TASKS.items() if s == query.get("stream_id")]:
        del TASKS[task_id]
    return 200, {"name": "StreamCloseResult"}


ROUTES = {
    ("GET", "/server/info"): server_info,
    ("POST", "/stream/rtp/open"): open_stream,
    ("POST", "/technologies/speakerid/stream"): start_speakerid,
    ("GET", "/technologies/speakerid/stream/result"): speakerid_result,
    ("DELETE", "/stream/rtp/close"): close_stream,
}

if __name__ == "__main__":
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=8600)
    parser.add_argument("--user", default="admin")
    parser.add_argument("--password", default="phonexia")
    parser.add_argument("--voiceprints", default=".", help="folder of voiceprint files")
    parser.add_argument("--server-version", default="3.10.4", help="version the server reports")
    ARGS = parser.parse_args()
    ThreadingHTTPServer(("127.0.0.1", ARGS.port), Handler).serve_forever()

#!/usr/bin/env python3
"""Stand-in for the Topal accounting web API (not the real service), for the tests of
Alrivel.Menhir.Formats.Topal.TopalWebApiClient.

It signs in with a password grant (POST /token, form-encoded) against the one user named on the
command line and hands out bearer tokens. Every other route needs such a token and is a
collection of JSON records kept in memory: GET lists a collection or reads one record, POST adds
one (an id of 0 or the empty Guid gets a new id), PUT replaces one, DELETE removes one. Routes
are the Topal ones, e.g. clients, clients/{c}/fiscalyears/{f}/payables/invoices; a last segment
that is a number or a Guid is a record id.

Run: python3 topal_api.py USER PASSWORD
It listens on 127.0.0.1 and a free port, prints that port on one line and serves until killed.
"""
import json
import re
import secrets
import sys
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

ID = re.compile(r"^(\d+|[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12})$")
EMPTY_GUID = str(uuid.UUID(int=0))


class TopalHandler(BaseHTTPRequestHandler):
    user = password = None
    tokens = set()
    collections = {}  # collection path -> {id text: record}

    def log_message(self, format, *args):
        pass

    def reply(self, status, value=None):
        body = b"" if value is None else json.dumps(value).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(body)

    def body(self):
        return self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8")

    def route(self):
        """The collection path and the record id (None for the collection itself)."""
        parts = [p for p in urlsplit(self.path).path.split("/") if p]
        if parts and ID.match(parts[-1]):
            return "/".join(parts[:-1]).lower(), parts[-1].lower()
        return "/".join(parts).lower(), None

    def signed_in(self):
        header = self.headers.get("Authorization") or ""
        if header.startswith("Bearer ") and header[7:] in self.tokens:
            return True
        self.reply(401, {"Message": "Authorization has been denied for this request."})
        return False

    def do_POST(self):
        path, key = self.route()
        if path == "token":
            form = {k: v[0] for k, v in parse_qs(self.body()).items()}
            if form.get("grant_type") != "password" or form.get("username") != self.user or form.get("password") != self.password:
                return self.reply(400, {"Message": "The user name or password is incorrect."})
            token = secrets.token_hex(16)
            self.tokens.add(token)
            return self.reply(200, {"access_token": token, "token_type": "bearer", "expires_in": 86400, "userName": self.user})
        if not self.signed_in():
            return
        if key is not None:
            return self.reply(405, {"Message": "POST goes to a collection."})
        record = json.loads(self.body())
        records = self.collections.setdefault(path, {})
        if record.get("id") in (None, 0):
            record["id"] = max([int(k) for k in records if k.isdigit()] + [0]) + 1
        elif str(record["id"]).lower() == EMPTY_GUID:
            record["id"] = str(uuid.uuid4())
        records[str(record["id"]).lower()] = record
        self.reply(201, record)

    def do_GET(self):
        if not self.signed_in():
            return
        path, key = self.route()
        records = self.collections.get(path, {})
        if key is None:
            return self.reply(200, list(records.values()))
        if key not in records:
            return self.reply(404, {"Message": f"No record {key} in {path}."})
        self.reply(200, records[key])

    def do_PUT(self):
        if not self.signed_in():
            return
        path, key = self.route()
        records = self.collections.get(path, {})
        if key is None or key not in records:
            return self.reply(404, {"Message": f"No record {key} in {path}."})
        records[key] = json.loads(self.body())
        self.reply(204)

    def do_DELETE(self):
        if not self.signed_in():
            return
        path, key = self.route()
        records = self.collections.get(path, {})
        if key is None or records.pop(key, None) is None:
            return self.reply(404, {"Message": f"No record {key} in {path}."})
        self.reply(204)


if __name__ == "__main__":
    TopalHandler.user, TopalHandler.password = sys.argv[1], sys.argv[2]
    server = ThreadingHTTPServer(("127.0.0.1", 0), TopalHandler)
    print(server.server_address[1], flush=True)
    server.serve_forever()

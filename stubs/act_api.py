#!/usr/bin/env python3
"""Stand-in for the Act! CRM web API (not the real service), for the tests of
Alrivel.Menhir.Formats.Act.ActWebApiClient.

GET /authorize takes Basic credentials of the one user named on the command line and the
Act-Database-Name header of that database, and answers a new bearer token as plain text. Every
other route needs such a token:
- api/contacts and api/companies are collections of JSON records kept in memory: GET lists them,
  with the OData options $filter (eq ne gt ge lt le, and or not, parentheses, contains
  startswith endswith), $orderby, $skip, $top and $select, or reads one record; POST adds one (a
  missing id gets a new Guid), PUT replaces one, DELETE removes one.
- api/attachments/history/{id} answers the file found in the folder {ATTACHMENTS}/{id}, with its
  name in Content-Disposition.

Run: python3 act_api.py USER PASSWORD DATABASE ATTACHMENTS
It listens on 127.0.0.1 and a free port, prints that port on one line and serves until killed.
"""
import base64
import json
import mimetypes
import os
import re
import secrets
import sys
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

COLLECTIONS = ("api/contacts", "api/companies")
TOKEN = re.compile(r"\s*('(?:[^']|'')*'|\(|\)|,|[\w./-]+)")


def odata_filter(text):
    """Turns a $filter expression into a test of one record."""
    tokens = TOKEN.findall(text)
    pos = [0]

    def take(expected=None):
        token = tokens[pos[0]]
        if expected is not None and token.lower() != expected:
            raise ValueError(f"'{expected}' expected, got '{token}'")
        pos[0] += 1
        return token

    def peek():
        return tokens[pos[0]].lower() if pos[0] < len(tokens) else None

    def operand():
        token = take()
        if token.startswith("'"):
            return lambda r: token[1:-1].replace("''", "'")
        if re.match(r"^-?\d+(\.\d+)?$", token):
            return lambda r: float(token)
        if token.lower() in ("true", "false", "null"):
            return lambda r: {"true": True, "false": False, "null": None}[token.lower()]

        def field(record):
            for name in token.split("/"):
                record = record.get(name) if isinstance(record, dict) else None
            return record
        return field

    def lower(value):
        return value.lower() if isinstance(value, str) else value

    def primary():
        if peek() == "not":
            take()
            inner = primary()
            return lambda r: not inner(r)
        if peek() == "(":
            take()
            inner = either()
            take(")")
            return inner
        if peek() in ("contains", "startswith", "endswith"):
            name = take().lower()
            take("(")
            left = operand()
            take(",")
            right = operand()
            take(")")
            test = {"contains": lambda a, b: b in a, "startswith": str.startswith, "endswith": str.endswith}[name]
            return lambda r: isinstance(left(r), str) and test(lower(left(r)), lower(right(r)))
        left = operand()
        op = take().lower()
        right = operand()
        compare = {"eq": lambda a, b: a == b, "ne": lambda a, b: a != b, "gt": lambda a, b: a > b,
                   "ge": lambda a, b: a >= b, "lt": lambda a, b: a < b, "le": lambda a, b: a <= b}[op]

        def test(r):
            a, b = lower(left(r)), lower(right(r))
            if op not in ("eq", "ne") and (a is None or b is None):
                return False
            return compare(a, b)
        return test

    def both():
        parts = [primary()]
        while peek() == "and":
            take()
            parts.append(primary())
        return lambda r: all(p(r) for p in parts)

    def either():
        parts = [both()]
        while peek() == "or":
            take()
            parts.append(both())
        return lambda r: any(p(r) for p in parts)

    result = either()
    if peek() is not None:
        raise ValueError(f"unexpected '{tokens[pos[0]]}'")
    return result


class ActHandler(BaseHTTPRequestHandler):
    user = password = database = attachments = None
    tokens = set()
    collections = {name: {} for name in COLLECTIONS}

    def log_message(self, format, *args):
        pass

    def reply(self, status, body=b"", content_type="application/json; charset=utf-8", headers=()):
        if not isinstance(body, bytes):
            body = json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.send_header("Connection", "close")
        for name, value in headers:
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(body)

    def body(self):
        return json.loads(self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8"))

    def route(self):
        """The route without slashes, the collection it names (or None) and the record id."""
        path = "/".join(p for p in unquote(urlsplit(self.path).path).split("/") if p)
        for name in COLLECTIONS:
            if path.lower() == name:
                return path, name, None
            if path.lower().startswith(name + "/"):
                return path, name, path[len(name) + 1:]
        return path, None, None

    def signed_in(self):
        header = self.headers.get("Authorization") or ""
        if header.startswith("Bearer ") and header[7:] in self.tokens:
            return True
        self.reply(401, {"message": "Authorization has been denied for this request."})
        return False

    def authorize(self):
        header = self.headers.get("Authorization") or ""
        credentials = base64.b64decode(header[6:]).decode("utf-8") if header.startswith("Basic ") else ""
        if credentials != f"{self.user}:{self.password}":
            return self.reply(401, {"message": "Invalid user name or password."})
        if self.headers.get("Act-Database-Name") != self.database:
            return self.reply(401, {"message": "Unknown database."})
        token = secrets.token_hex(16)
        self.tokens.add(token)
        self.reply(200, token.encode("ascii"), "text/plain; charset=utf-8")

    def do_GET(self):
        path, name, key = self.route()
        if path.lower() == "authorize":
            return self.authorize()
        if not self.signed_in():
            return
        if path.lower().startswith("api/attachments/history/"):
            return self.attachment(path[len("api/attachments/history/"):])
        if name is None:
            return self.reply(404, {"message": f"No route {path}."})
        records = self.collections[name]
        if key:
            return self.reply(200, records[key]) if key in records else self.reply(404, {"message": f"No record {key}."})
        query = {k: v[0] for k, v in parse_qs(urlsplit(self.path).query).items()}
        try:
            found = list(filter(odata_filter(query["$filter"]), records.values())) if "$filter" in query else list(records.values())
        except (ValueError, IndexError, KeyError, TypeError) as error:
            return self.reply(400, {"message": f"Bad $filter: {error}"})
        for order in reversed([o.split() for o in query.get("$orderby", "").split(",") if o.strip()]):
            found.sort(key=lambda r: (r.get(order[0]) is not None, r.get(order[0]) or ""),
                       reverse=len(order) > 1 and order[1].lower() == "desc")
        found = found[int(query.get("$skip", 0)):]
        if "$top" in query:
            found = found[:int(query["$top"])]
        if "$select" in query:
            names = [s.strip() for s in query["$select"].split(",")]
            found = [{n: r.get(n) for n in names} for r in found]
        self.reply(200, found)

    def attachment(self, history_id):
        folder = os.path.join(self.attachments, os.path.basename(history_id))
        files = sorted(os.listdir(folder)) if os.path.isdir(folder) else []
        if not files:
            return self.reply(404, {"message": f"No attachment for history {history_id}."})
        with open(os.path.join(folder, files[0]), "rb") as stream:
            content = stream.read()
        content_type = mimetypes.guess_type(files[0])[0] or "application/octet-stream"
        name = files[0] if re.match(r"^[\w.!#$%&'*+^`|~-]+$", files[0]) else '"' + files[0].replace('"', '\\"') + '"'
        self.reply(200, content, content_type, [("Content-Disposition", f"attachment; filename={name}")])

    def do_POST(self):
        if not self.signed_in():
            return
        path, name, key = self.route()
        if name is None or key:
            return self.reply(404, {"message": f"No collection {path}."})
        record = self.body()
        if not record.get("id"):
            record["id"] = str(uuid.uuid4())
        self.collections[name][record["id"]] = record
        self.reply(201, record)

    def do_PUT(self):
        if not self.signed_in():
            return
        path, name, key = self.route()
        if name is None or key not in self.collections[name]:
            return self.reply(404, {"message": f"No record {key}."})
        self.collections[name][key] = self.body()
        self.reply(200, self.collections[name][key])

    def do_DELETE(self):
        if not self.signed_in():
            return
        path, name, key = self.route()
        if name is None or self.collections[name].pop(key, None) is None:
            return self.reply(404, {"message": f"No record {key}."})
        self.reply(204)


if __name__ == "__main__":
    ActHandler.user, ActHandler.password, ActHandler.database, ActHandler.attachments = sys.argv[1:5]
    server = ThreadingHTTPServer(("127.0.0.1", 0), ActHandler)
    print(server.server_address[1], flush=True)
    server.serve_forever()

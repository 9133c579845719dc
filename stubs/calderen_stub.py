# A stand-in for the Calderen web service, not part of the library: it answers unpaid, refuses every
# licence check and prints each SMS. Start: python3 stubs/calderen_stub.py PORT id=password ...
import http.server, secrets, sys, urllib.parse, xml.etree.ElementTree as ET

users = dict(arg.split("=", 1) for arg in sys.argv[2:])
keys = {}

def answer(call, req):
    a = req.attrib
    if call == "Login":
        if users.get(a.get("UserID"), ()) != a.get("UserPW"):
            return {"Code": "1", "Message": "wrong user or password"}
        key = secrets.token_hex(16)
        keys[key] = a["UserID"]
        return {"Code": "0", "AuthKey": key}
    user = keys.get(a.get("AuthKey"))
    if user is None:
        return {"Code": "2", "Message": "not logged in"}
    if call == "UserLogout":
        del keys[a["AuthKey"]]
        return {"Code": "0"}
    if call == "GetUserValidationCheck":
        return {"Code": "3", "Message": "no licence for " + a.get("ProductCode", "")}
    if call == "GetEndservice":
        return {"Code": "0", "EndDate": "", "ProductLevel": "0", "IsFree": "true"}
    if call == "GetAPIInfo":
        kind = a.get("APIType") + "-" + user
        return {"Code": "0", "APIKey": "key-" + kind, "APIAuthKey": "auth-" + kind, "CustomerID": user,
                "NormalApiKey": "key-" + user, "NormalApiSecret": "secret-" + user}
    if not a.get("PhoneNumber"):
        return {"Code": "5", "Message": "no phone number"}
    text = "\n".join("{Rank}. {Name} {Score}".format(**r.attrib) for r in req)
    print(a["PhoneNumber"], text, flush=True)
    return {"Code": "0", "Message": text}

class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        form = urllib.parse.parse_qs(self.rfile.read(int(self.headers["Content-Length"])).decode())
        result = answer(self.path.rsplit("/", 1)[-1], ET.fromstring(form["param"][0]))
        self.send_response(200)
        self.end_headers()
        self.wfile.write(ET.tostring(ET.Element("Result", {"Message": "", **result})))

http.server.HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()

# Stand-in for the real mail server (local runs and tests only): SMTP on 127.0.0.1:587, STARTTLS required,
# any login accepted, every message stored as a file under FOLDER/new/. Usage: mail_server.py CERT KEY FOLDER
import ssl, sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

cert, key, folder = sys.argv[1:4]
ctx = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
ctx.load_cert_chain(cert, key)
ctx.set_ciphers('DEFAULT:@SECLEVEL=0')
Controller(Mailbox(folder), hostname='127.0.0.1', port=587, tls_context=ctx, require_starttls=True,
           authenticator=lambda *args: AuthResult(success=True), auth_require_tls=True).start()
while True:
    time.sleep(3600)

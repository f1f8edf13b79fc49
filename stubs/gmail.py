# Stand-in for Gmail's Atom feed, which can't be reached here.
# python3 stubs/gmail.py PORT ADDRESS PASSWORD INBOX serves on 127.0.0.1:PORT the feed of ADDRESS,
# built at every request from INBOX: one mail a line, newest first, tab-separated:
# thread id (hex), sender's name, sender's address, subject, snippet.
import base64, re, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from xml.sax.saxutils import escape

port, address, password, inbox = sys.argv[1:5]
domain = address.split("@")[1]
feed_path = "/mail/feed/atom" if domain == "gmail.com" else "/a/%s/feed/atom" % domain
entry = ('<entry><title>%s</title><summary>%s</summary><link rel="alternate" href="http://127.0.0.1:%s/mail?'
	'account_id=%s&amp;message_id=%s&amp;view=conv&amp;extsrc=atom"/><id>tag:gmail.google.com,2004:%d</id>'
	'<author><name>%s</name><email>%s</email></author></entry>')


class Feed(BaseHTTPRequestHandler):
	def do_GET(self):
		if not re.fullmatch(r"/mail/feed/atom|/a/[^/]+/feed/atom", self.path):
			return self.send_error(404)
		sent = self.headers.get("Authorization", "")
		if self.path != feed_path or sent != "Basic " + base64.b64encode(("%s:%s" % (address, password)).encode()).decode():
			self.send_response(401)
			self.send_header("WWW-Authenticate", 'Basic realm="New mail feed"')
			self.end_headers()
			return
		with open(inbox, encoding="utf-8") as lines:
			mails = [line.rstrip("\n").split("\t") for line in lines if line.strip()]
		body = ('<?xml version="1.0" encoding="UTF-8"?><feed version="0.3" xmlns="http://purl.org/atom/ns#">'
			"<title>Gmail - Inbox for %s</title><fullcount>%d</fullcount>%s</feed>" % (escape(address), len(mails), "".join(
				entry % (escape(subject), escape(snippet), port, escape(address), thread, int(thread, 16), escape(name), escape(sender))
				for thread, name, sender, subject, snippet in mails))).encode()
		self.send_response(200)
		self.send_header("Content-Type", "application/atom+xml; charset=UTF-8")
		self.send_header("Content-Length", str(len(body)))
		self.end_headers()
		self.wfile.write(body)


HTTPServer(("127.0.0.1", int(port)), Feed).serve_forever()

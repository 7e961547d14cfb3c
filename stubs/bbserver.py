#!/usr/bin/env python3
# A plain stand-in for a Blackboard Learn server's Context.WS, answering initialize and registerTool.
# Usage: python3 stubs/bbserver.py PORT [REGISTRATION_PASSWORD]
import sys
import uuid
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, HTTPServer

REGISTRATION_PASSWORD = sys.argv[2] if len(sys.argv) > 2 else ''
sessions = set()


class ContextWS(BaseHTTPRequestHandler):
    def do_POST(self):
        envelope = ET.fromstring(self.rfile.read(int(self.headers['Content-Length'])))
        local = lambda element: element.tag.split('}')[-1]
        # Every element's text by its local name, in document order.
        values = {}
        for element in envelope.iter():
            values.setdefault(local(element), []).append(element.text or '')
        value = lambda name: values.get(name, [''])[0]
        body = [element for element in envelope.iter() if local(element) == 'Body'][0]
        operation = self.headers.get('SOAPAction', '').strip('"') or next(map(local, body), '')
        if not self.path.endswith('/Context.WS'):
            self.answer(500, self.fault('No such service'))
        elif operation == 'initialize' and (value('Username'), value('Password')) == ('session', 'nosession'):
            session = uuid.uuid4().hex
            sessions.add(session)
            self.answer(200, '<initializeResponse><return>%s</return></initializeResponse>' % session)
        elif operation in ('initialize', 'registerTool') and value('Password') not in sessions:
            self.answer(500, self.fault('The session is not valid.'))
        elif operation == 'registerTool':
            if value('registrationPassword') != REGISTRATION_PASSWORD:
                result = '<failureErrors>The registration password is not correct.</failureErrors><status>false</status>'
            else:
                result = '<status>true</status>'
                print('Registered vendor %s, program %s, %d tool methods' % (value('clientVendorId'),
                      value('clientProgramId'), len(values.get('requiredToolMethods', []))), flush=True)
            self.answer(200, '<registerToolResponse><return>%s</return></registerToolResponse>' % result)
        else:
            self.answer(500, self.fault('No such operation'))

    def fault(self, message):
        return '<soap:Fault xmlns=""><faultcode>soap:Server</faultcode><faultstring>%s</faultstring></soap:Fault>' % message

    def answer(self, status, content):
        self.send_response(status)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.end_headers()
        self.wfile.write(('<soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/" xmlns="http://context.ws.blackboard">'
                          '<soap:Body>%s</soap:Body></soap:Envelope>' % content).encode())


HTTPServer(('127.0.0.1', int(sys.argv[1])), ContextWS).serve_forever()

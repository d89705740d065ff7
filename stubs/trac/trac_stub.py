#!/usr/bin/env python3
"""Stands in for a Trac server with its XML-RPC plugin, which can't be had here.

A small working server on python3's standard library: XML-RPC at any path ending in
/login/xmlrpc, behind HTTP basic auth, with the methods this project's client calls. Users,
choice lists, defaults and custom fields come from a trac.ini-like file (trac.ini beside this
script by default); tickets live in memory for the run.

    python3 stubs/trac/trac_stub.py --port 8000 [--config FILE]

--port 0 takes a free port; the first line printed names the URL served.
"""
import argparse
import base64
import configparser
import datetime
import html
import os
import re
from xmlrpc.client import Fault
from xmlrpc.server import SimpleXMLRPCRequestHandler, SimpleXMLRPCServer

# Trac's standard ticket fields, in Trac's order: name, label, type.
STANDARD_FIELDS = [
    ('summary', 'Summary', 'text'), ('reporter', 'Reporter', 'text'), ('owner', 'Owner', 'text'),
    ('description', 'Description', 'textarea'), ('type', 'Type', 'select'),
    ('status', 'Status', 'radio'), ('priority', 'Priority', 'select'),
    ('milestone', 'Milestone', 'select'), ('component', 'Component', 'select'),
    ('version', 'Version', 'select'), ('severity', 'Severity', 'select'),
    ('resolution', 'Resolution', 'radio'), ('keywords', 'Keywords', 'text'), ('cc', 'Cc', 'text'),
    ('time', 'Created', 'time'), ('changetime', 'Modified', 'time')]
CHOICES = ('type', 'status', 'priority', 'milestone', 'version', 'severity', 'resolution')
WITH_DEFAULT = ('type', 'priority', 'severity', 'milestone', 'component', 'version')
READ_ONLY = ('id', 'time', 'changetime')


def now():
    return datetime.datetime.now(datetime.timezone.utc).replace(microsecond=0, tzinfo=None)


class TracStub:
    """The XML-RPC methods: ticket.create is ticket_create, and so on."""

    def __init__(self, config):
        self.users = dict(config['users'])
        self.choices = {name: [o for o in config['choices'].get(name, '').split('|') if o]
                        for name in CHOICES}
        self.components = dict(config['components'])
        self.defaults = {name: config['ticket'].get('default_' + name, '') for name in WITH_DEFAULT}
        custom = config['ticket-custom']
        self.custom = sorted(
            ({'name': name, 'type': kind, 'label': custom.get(name + '.label', name.capitalize()),
              'value': custom.get(name + '.value', ''), 'custom': True,
              'order': int(custom.get(name + '.order', '0')),
              'options': [o for o in custom.get(name + '.options', '').split('|') if o]}
             for name, kind in custom.items() if '.' not in name),
            key=lambda field: field['order'])
        self.tickets = {}
        self.user = None

    def _dispatch(self, method, params):
        function = getattr(self, method.replace('.', '_'), None)
        if method.startswith('_') or function is None:
            raise Fault(1, 'XML-RPC method "%s" not found' % method)
        return function(*params)

    def system_getAPIVersion(self):
        return [1, 1, 8]

    def ticket_getTicketFields(self):
        fields = []
        for name, label, kind in STANDARD_FIELDS:
            field = {'name': name, 'label': label, 'type': kind}
            if name == 'component':
                field['options'] = sorted(self.components)
            elif name in CHOICES:
                field['options'] = self.choices[name]
            if name in WITH_DEFAULT:
                field['value'] = self.defaults[name]
            fields.append(field)
        for custom in self.custom:
            field = dict(custom)
            if field['type'] not in ('select', 'radio'):
                del field['options']
            fields.append(field)
        return fields

    def ticket_type_getAll(self):
        return self.choices['type']

    def ticket_priority_getAll(self):
        return self.choices['priority']

    def ticket_severity_getAll(self):
        return self.choices['severity']

    def ticket_milestone_getAll(self):
        return self.choices['milestone']

    def ticket_version_getAll(self):
        return self.choices['version']

    def ticket_component_getAll(self):
        return sorted(self.components)

    def ticket_component_get(self, name):
        if name not in self.components:
            raise Fault(404, 'Component "%s" does not exist.' % name)
        return {'name': name, 'owner': self.components[name], 'description': ''}

    def ticket_create(self, summary, description, attributes):
        values = {name: '' for name, _, kind in STANDARD_FIELDS if kind != 'time'}
        values.update(self.defaults)
        values.update({field['name']: field['value'] for field in self.custom})
        values['reporter'] = self.user
        values.update({k: str(v) for k, v in attributes.items() if k not in READ_ONLY})
        values.update(summary=summary, description=description, status='new', resolution='')
        created = now()
        ticket_id = len(self.tickets) + 1
        self.tickets[ticket_id] = {'time': created, 'changetime': created, 'values': values, 'log': []}
        return ticket_id

    def _ticket(self, ticket_id):
        if ticket_id not in self.tickets:
            raise Fault(404, 'Ticket %s does not exist.' % ticket_id)
        return self.tickets[ticket_id]

    def ticket_get(self, ticket_id):
        ticket = self._ticket(ticket_id)
        values = dict(ticket['values'], time=ticket['time'], changetime=ticket['changetime'])
        return [ticket_id, ticket['time'], ticket['changetime'], values]

    def ticket_update(self, ticket_id, comment, attributes):
        ticket = self._ticket(ticket_id)
        changed = now()
        for name, value in attributes.items():
            old = ticket['values'].get(name, '')
            if name not in READ_ONLY and old != str(value):
                ticket['log'].append([changed, self.user, name, old, str(value), 1])
                ticket['values'][name] = str(value)
        number = sum(1 for row in ticket['log'] if row[2] == 'comment') + 1
        ticket['log'].append([changed, self.user, 'comment', str(number), comment, 1])
        ticket['changetime'] = changed
        return self.ticket_get(ticket_id)

    def ticket_changeLog(self, ticket_id):
        return self._ticket(ticket_id)['log']

    def ticket_query(self, qstr):
        conditions = [re.match(r'(\w+)(!?=)(.*)', part) for part in qstr.split('&')]
        conditions = [c.groups() for c in conditions if c and c.group(1) in self._field_names()]
        return [ticket_id for ticket_id, ticket in sorted(self.tickets.items())
                if all((ticket['values'].get(name, '') in value.split('|')) == (op == '=')
                       for name, op, value in conditions)]

    def _field_names(self):
        return [name for name, _, _ in STANDARD_FIELDS] + [field['name'] for field in self.custom]

    def wiki_wikiToHtml(self, text):
        blocks, paragraph = [], []

        def end_paragraph():
            if paragraph:
                blocks.append('<p>%s</p>' % '<br />\n'.join(paragraph))
                paragraph.clear()
        for line in html.escape(text, quote=False).split('\n'):
            line = re.sub(r"'''(.+?)'''", r'<strong>\1</strong>', line)
            line = re.sub(r"''(.+?)''", r'<em>\1</em>', line)
            heading = re.fullmatch(r'\s*(=+)\s+(.*?)\s+=+\s*', line)
            if heading or not line.strip():
                end_paragraph()
            if heading:
                level = len(heading.group(1))
                blocks.append('<h%d>%s</h%d>' % (level, heading.group(2), level))
            elif line.strip():
                paragraph.append(line)
        end_paragraph()
        return '\n'.join(blocks)


class Handler(SimpleXMLRPCRequestHandler):
    def is_rpc_path_valid(self):
        return self.path.endswith('/login/xmlrpc')

    def do_POST(self):
        stub = self.server.instance
        stub.user = self._authenticated(stub.users)
        if self.is_rpc_path_valid() and stub.user is None:
            self.send_response(401)
            self.send_header('WWW-Authenticate', 'Basic realm="trac"')
            self.send_header('Content-Length', '0')
            self.end_headers()
            return
        super().do_POST()

    def _authenticated(self, users):
        kind, _, encoded = self.headers.get('Authorization', '').partition(' ')
        if kind != 'Basic':
            return None
        user, _, password = base64.b64decode(encoded).decode('utf-8').partition(':')
        return user if users.get(user) == password else None


def main():
    parser = argparse.ArgumentParser(description='Trac XML-RPC stand-in')
    parser.add_argument('--port', type=int, default=8000)
    parser.add_argument('--config', default=os.path.join(os.path.dirname(__file__), 'trac.ini'))
    args = parser.parse_args()
    config = configparser.ConfigParser(interpolation=None)
    config.read(args.config, encoding='utf-8')
    server = SimpleXMLRPCServer(('127.0.0.1', args.port), Handler, logRequests=False)
    server.register_instance(TracStub(config))
    print('Serving on http://127.0.0.1:%d/' % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()

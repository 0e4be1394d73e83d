#!/usr/bin/env python3
"""Stand-in for the rain-flow counting web service that the Rainflow Analysis tab calls
(NSWebAPIAccess.MyWebAPIAccess.start_RainFlowCounting, address RainFlowServiceURI of Config/config.json).

Written from its caller: GET /rainflow?name=<device hex ID>&ctxID=<site ID>&quantityID1=<data format>
&quantityID2=<data format or 0>&startDate=<UTC yyyy-MM-dd HH:mm:ss>&endDate=<UTC>&mode=<0|1>
&setting=<Goodman|Gerber|Soderberg>&parameter=<strength>&ymodule=<Young's modulus>.

It does the work: it reads the device's samples of the quantity in the time range from the MySQL server
(table Data_<SID>.`Data.<DID>.<SID>.<DF>`, through the `mariadb` command-line client), calibrates them as the
program plots them, (Value - DOF) * COF with the COF/DOF of the quantity's slot in the account's Info row, takes
them as microstrain and turns them into stress (strain * 1e-6 * ymodule, in the modulus' unit). With a secondary
quantity, its calibrated samples at the same times are subtracted (a compensating gauge). The stress history is
counted with the ASTM E1049 three-point rain-flow method; mode 1 corrects each cycle's amplitude for its mean
stress (Goodman, Gerber or Soderberg against the strength `parameter`). The answer is one "bin count" line per
stress-range bin (bin centre with a decimal point, count of cycles, halves included), nothing when there is no
data.

Usage: rainflow_server.py [port] [--db-host H] [--db-port P] [--db-user U] [--db-password W] [--account DB]
(defaults 8766, 127.0.0.1, 3306, brimedex, brimedex; without --account every account database with an Info
table is searched for the device).
"""
import argparse
import math
import re
import subprocess
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

HEX_ID = re.compile(r'^[0-9A-Fa-f]{2}(-[0-9A-Fa-f]{2}){1,3}$')
SITE_ID = re.compile(r'^[0-9A-Fa-f]{2}-[0-9A-Fa-f]{2}$')
DATE = re.compile(r'^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$')
DB_NAME = re.compile(r'^[A-Za-z0-9_]+$')

ARGS = None


def sql_string(value):
    """A validated value as an SQL string literal (the callers accept only [0-9A-Za-z :-_])."""
    return "'" + value + "'"


def run_sql(statements):
    """Runs the statements with the mariadb client; returns the rows of the last result as lists of strings."""
    command = ['mariadb', '-h', ARGS.db_host, '-P', str(ARGS.db_port), '-u', ARGS.db_user,
               '-p' + ARGS.db_password, '--batch', '--skip-column-names', '--raw']
    result = subprocess.run(command, input=statements, capture_output=True, text=True, timeout=60)
    if result.returncode != 0:
        raise RuntimeError(result.stderr.strip())
    return [line.split('\t') for line in result.stdout.splitlines() if line]


def calibration(did, sid, data_format):
    """COF and DOF of the quantity's slot (M1..M10) in the Info row of the device, (1, 0) if none."""
    if ARGS.account:
        databases = [ARGS.account]
    else:
        databases = [row[0] for row in run_sql(
            "SELECT TABLE_SCHEMA FROM information_schema.TABLES WHERE TABLE_NAME = 'Info' ORDER BY TABLE_SCHEMA;")]
    columns = ','.join('M%d,COF%d,DOF%d' % (i, i, i) for i in range(1, 11))
    for database in databases:
        if not DB_NAME.match(database):
            continue
        rows = run_sql("SET @did = %s, @sid = %s;\n"
                       "PREPARE q FROM 'SELECT %s FROM `%s`.Info WHERE DID = ? AND SID = ? LIMIT 1';\n"
                       "EXECUTE q USING @did, @sid;\n" % (sql_string(did), sql_string(sid), columns, database))
        if not rows:
            continue
        row = rows[0]
        for slot in range(10):
            if row[3 * slot] == str(data_format):
                try:
                    return float(row[3 * slot + 1]), float(row[3 * slot + 2])
                except ValueError:
                    return 1.0, 0.0
        return 1.0, 0.0
    return 1.0, 0.0


def samples(did, sid, data_format, start, end):
    """(time, calibrated value) of the quantity between start and end (UTC), in time order."""
    database = 'Data_' + sid.replace('-', '')
    table = 'Data.%s.%s.%d' % (did.replace('-', ''), sid.replace('-', ''), data_format)
    exists = run_sql("SET @db = %s, @tb = %s;\n"
                     "PREPARE q FROM 'SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = ? AND TABLE_NAME = ?';\n"
                     "EXECUTE q USING @db, @tb;\n" % (sql_string(database), sql_string(table)))
    if not exists or exists[0][0] == '0':
        return []
    coef, offset = calibration(did, sid, data_format)
    rows = run_sql("SET @from = %s, @to = %s;\n"
                   "PREPARE q FROM 'SELECT Time, Value FROM `%s`.`%s` WHERE Time >= ? AND Time <= ? ORDER BY Time';\n"
                   "EXECUTE q USING @from, @to;\n" % (sql_string(start), sql_string(end), database, table))
    return [(row[0], (float(row[1]) - offset) * coef) for row in rows]


def reversals(history):
    """The peaks and valleys of the history (its first and last points included)."""
    points = []
    for value in history:
        if points and value == points[-1]:
            continue
        if len(points) >= 2 and (points[-1] - points[-2]) * (value - points[-1]) > 0:
            points[-1] = value
        else:
            points.append(value)
    return points


def rainflow(history):
    """ASTM E1049 three-point rain-flow counting: list of (range, mean, count) with count 1 or 0.5."""
    cycles = []
    stack = []
    for point in reversals(history):
        stack.append(point)
        while len(stack) >= 3:
            x = abs(stack[-1] - stack[-2])
            y = abs(stack[-2] - stack[-3])
            if x < y:
                break
            if len(stack) == 3:
                cycles.append((y, (stack[0] + stack[1]) / 2, 0.5))
                stack.pop(0)
            else:
                cycles.append((y, (stack[-2] + stack[-3]) / 2, 1.0))
                last = stack.pop()
                stack.pop()
                stack.pop()
                stack.append(last)
    for i in range(len(stack) - 1):
        cycles.append((abs(stack[i + 1] - stack[i]), (stack[i] + stack[i + 1]) / 2, 0.5))
    return cycles


def corrected_range(stress_range, mean, setting, strength):
    """Stress range of the equivalent zero-mean cycle; None when the mean reaches the strength."""
    if mean <= 0 or strength <= 0:
        return stress_range
    ratio = mean / strength
    if setting == 'Gerber':
        denominator = 1 - ratio * ratio
    else:  # Goodman; Soderberg is the same line against the yield strength given as parameter
        denominator = 1 - ratio
    if denominator <= 0:
        return None
    return stress_range / denominator


def bin_width(largest):
    """A 1, 2 or 5 times a power of ten width giving at most 25 bins up to largest."""
    if largest <= 0:
        return 1.0
    raw = largest / 25
    power = 10 ** math.floor(math.log10(raw))
    for step in (1, 2, 5, 10):
        if step * power >= raw:
            return step * power
    return 10 * power


def count(query):
    def one(name, default=''):
        return query.get(name, [default])[0]

    did, sid = one('name'), one('ctxID')
    start, end = one('startDate'), one('endDate')
    quantity1, quantity2 = int(one('quantityID1', '0')), int(one('quantityID2', '0'))
    mode, setting = int(one('mode', '0')), one('setting')
    strength, modulus = float(one('parameter', '0')), float(one('ymodule', '0'))
    if not (HEX_ID.match(did) and SITE_ID.match(sid) and DATE.match(start) and DATE.match(end)) or quantity1 <= 0:
        raise ValueError('bad request')

    primary = samples(did, sid, quantity1, start, end)
    if quantity2 > 0:
        secondary = dict(samples(did, sid, quantity2, start, end))
        primary = [(t, v - secondary[t]) for t, v in primary if t in secondary]
    stress = [v * 1e-6 * modulus for _, v in primary]

    ranges = []
    for stress_range, mean, cycles in rainflow(stress):
        if mode == 1:
            stress_range = corrected_range(stress_range, mean, setting, strength)
        if stress_range is not None:
            ranges.append((stress_range, cycles))
    if not ranges:
        return ''
    width = bin_width(max(r for r, _ in ranges))
    bins = {}
    for stress_range, cycles in ranges:
        index = int(stress_range / width)
        bins[index] = bins.get(index, 0) + cycles
    return ''.join('%.3f %g\n' % ((index + 0.5) * width, bins[index]) for index in sorted(bins))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path.rstrip('/') != '/rainflow':
            self.send_error(404)
            return
        try:
            body = count(parse_qs(url.query)).encode()
        except (ValueError, KeyError) as error:
            self.send_error(400, str(error))
            return
        except Exception as error:
            self.send_error(500, str(error))
            return
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    global ARGS
    parser = argparse.ArgumentParser(description='Rain-flow counting service stand-in.')
    parser.add_argument('port', nargs='?', type=int, default=8766)
    parser.add_argument('--db-host', default='127.0.0.1')
    parser.add_argument('--db-port', type=int, default=3306)
    parser.add_argument('--db-user', default='brimedex')
    parser.add_argument('--db-password', default='brimedex')
    parser.add_argument('--account', default='')
    ARGS = parser.parse_args()
    server = ThreadingHTTPServer(('127.0.0.1', ARGS.port), Handler)
    print('rain-flow service stand-in on http://127.0.0.1:%d/' % ARGS.port, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    sys.exit(main())

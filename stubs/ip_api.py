# A plain stand-in for ip-api.com's JSON lookup, for machines that cannot reach it.
# python3 stubs/ip_api.py PORT [LAT LON COUNTRY CITY], reached as http_proxy=http://127.0.0.1:PORT
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

location = sys.argv[2:6]


class Lookup(BaseHTTPRequestHandler):
    def do_GET(self):
        answer = {"status": "fail", "message": "reserved range", "query": self.client_address[0]}
        if location:
            lat, lon, country, city = location
            answer = {"status": "success", "query": self.client_address[0],
                      "lat": float(lat), "lon": float(lon), "country": country, "city": city}
        body = json.dumps(answer).encode()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Lookup).serve_forever()

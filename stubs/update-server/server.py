#!/usr/bin/env python3
"""Stand-in for the program's update server (the maker's download site can't be had here).

Serves on 127.0.0.1 (App.config's VersionsFileURL points here):
  /versions.xml           the versions file, in the XmlSerializer format of 004's
                          Braletra.Core.SelfUpdater.Versions (one VersionsInfo entry)
  /news.zip               the news of that version: whats_new_EN.rtf, whats_new_DE.rtf (from news/)
  /setup/RensazoSetup.exe a setup program Process.Start can run here: setup.cs compiled with
                          Mono's mcs (a managed .exe runs under Mono without an exec bit)

The listed version is --offer (default 0.9.0.0, older than any build, so the program finds no
update and starts normally). Offer a newer one, e.g. --offer 9.0.0.0, to be asked to update.
"""
import argparse
import io
import os
import subprocess
import sys
import tempfile
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))


def versions_xml(version, min_os, base_url):
    major, minor, service_pack, build = (int(x) for x in version.split("."))
    os_major, os_minor = (int(x) for x in min_os.split("."))
    return """<?xml version="1.0"?>
<Versions xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
  <availableVersions>
    <VersionsInfo>
      <MajorVersion>%d</MajorVersion>
      <MinorVersion>%d</MinorVersion>
      <ServicePackVersion>%d</ServicePackVersion>
      <BuildNumber>%d</BuildNumber>
      <Description>%s</Description>
      <DownloadURL>%s/setup/RensazoSetup.exe</DownloadURL>
      <MinimumOSVersion>
        <MajorVersion>%d</MajorVersion>
        <MinorVersion>%d</MinorVersion>
      </MinimumOSVersion>
      <NewsFileURL>%s/news.zip</NewsFileURL>
    </VersionsInfo>
  </availableVersions>
</Versions>
""" % (major, minor, service_pack, build, escape("Rensazo " + version), base_url,
       os_major, os_minor, base_url)


def news_zip():
    data = io.BytesIO()
    with zipfile.ZipFile(data, "w", zipfile.ZIP_DEFLATED) as z:
        for name in sorted(os.listdir(os.path.join(HERE, "news"))):
            z.write(os.path.join(HERE, "news", name), name)
    return data.getvalue()


def build_setup():
    """Compiles setup.cs; returns the exe's bytes, or None without mcs."""
    with tempfile.TemporaryDirectory(prefix="rensazo-update-") as tmp:
        out = os.path.join(tmp, "RensazoSetup.exe")
        try:
            subprocess.run(["mcs", "-nologo", "-out:" + out, os.path.join(HERE, "setup.cs")], check=True)
        except (OSError, subprocess.CalledProcessError) as e:
            print("update-server: no setup program (%s)" % e, file=sys.stderr)
            return None
        with open(out, "rb") as f:
            return f.read()


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, default=18471)
    parser.add_argument("--offer", default="0.9.0.0", help="version listed as available (a.b.c.d)")
    parser.add_argument("--min-os", default="6.1", help="MinimumOSVersion of the listing (major.minor)")
    args = parser.parse_args()

    base_url = "http://127.0.0.1:%d" % args.port
    files = {
        "/versions.xml": ("text/xml", versions_xml(args.offer, args.min_os, base_url).encode("utf-8")),
        "/news.zip": ("application/zip", news_zip()),
    }
    setup = build_setup()
    if setup is not None:
        files["/setup/RensazoSetup.exe"] = ("application/octet-stream", setup)

    class Handler(BaseHTTPRequestHandler):
        def do_GET(self):
            entry = files.get(self.path.split("?")[0])
            if entry is None:
                self.send_error(404)
                return
            self.send_response(200)
            self.send_header("Content-Type", entry[0])
            self.send_header("Content-Length", str(len(entry[1])))
            self.end_headers()
            self.wfile.write(entry[1])

    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("update-server: %s offers %s" % (base_url, args.offer), file=sys.stderr, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()

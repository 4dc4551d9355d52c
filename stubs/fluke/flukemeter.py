#!/usr/bin/python3
# Stands in for a Fluke 289 (or 187/189) multimeter on an RS-232 line, as driven by
# SerialTestDevices/FlukeMeter.cs. Open the far end of a stubs/serial/line.sh line:
#   /usr/bin/python3 stubs/fluke/flukemeter.py /tmp/fluke_end --value 1.234 --model 289
# Commands end in "\r"; each is acknowledged with "0\r" ("1\r" for an unknown one) and ID and QM
# then send their data line: ID -> "FLUKE <model>,...", QM -> the reading in the model's format.
import argparse, os, termios, tty

parser = argparse.ArgumentParser()
parser.add_argument("path")
parser.add_argument("--value", type=float, default=0.0)
parser.add_argument("--model", choices=["289", "187", "189"], default="289")
args = parser.parse_args()

ident = "FLUKE %s,V1.10,95081087" % args.model
if args.model == "289":
    reading = "%.4E,VDC,NORMAL,NONE" % args.value   # 289: value, comma, then the rest
else:
    reading = "QM,%+.4f VDC" % args.value            # 80 series: after the comma, up to a space

fd = os.open(args.path, os.O_RDWR | os.O_NOCTTY)
tty.setraw(fd, termios.TCSANOW)   # not TCSAFLUSH: keep a command already waiting
buf = b""
while True:
    try:
        data = os.read(fd, 256)
    except OSError:               # the line (socat) went away
        break
    if not data:
        break
    buf += data
    while b"\r" in buf:
        line, buf = buf.split(b"\r", 1)
        cmd = line.decode("ascii", "replace").strip().upper()
        if cmd == "ID":
            reply = "0\r" + ident + "\r"
        elif cmd == "QM":
            reply = "0\r" + reading + "\r"
        elif cmd.startswith("SF"):
            reply = "0\r"
        else:
            reply = "1\r"
        os.write(fd, reply.encode("ascii"))

#!/usr/bin/env python3
"""Stand-in for the Rensazo DSP device on a serial port.

The real DSP cannot be had here. This program plays it over a pseudo terminal: it opens a
pty pair, links the program's end as /dev/ttyUSB<n> (a name SerialPort.GetPortNames lists),
and speaks the device's side of the protocol SerialCom (008 Communication/SerialCom.cs) uses:
frames 07 cmd component status data.. 0D sum, where sum is the byte sum of all bytes before it
(ByteEncoder.SimpleCheck), and the reply echoes cmd | 0x80, component and status.

It keeps the state of a device: model, firmware version, sample frequency, active preset and
mute, and per preset every block the program writes (gain, delay, phase, the four mixers,
the PIN block, mixer thresholds, volume adaption, each EQ/filter payload), and answers reads
from that state (an EQ/filter read answers the settings part of the payload; never written:
zeros). Factory defaults reset a preset. Firmware lines (Intel HEX text) are checked
and collected; an image for this model carries its version, which the device reports after
the upload. DSP info and VU meters are derived from the state; other raw text is answered as
a small console.

Use:  dsp_device.py [--model 8to12AS|6to8AS|8to12Pro|PIC8] [--firmware 1.7]
                    [--sample-frequency 48] [--preset 1] [--link /dev/ttyUSB<n>] [-v]
It prints the link name once the device is ready. SIGTERM/SIGINT stop it (the link is
removed; the program then loses the device). The program must run with the pty shim
(stubs/native, LD_PRELOAD) to open a pty as a serial port.
"""

import argparse
import math
import os
import select
import signal
import sys
import time
import tty

# identity bytes per model (the running mode without "Mode"), as the program sends them
MODELS = {
    "8to12AS": b"8tCa",
    "6to8AS": b"6tAS",
    "8to12Pro": b"8tPr",
    "PIC8": b"PIC8",
}

# sample frequency codes of the identification reply
SAMPLE_FREQUENCIES = {48: 1, 96: 2, 144: 3, 192: 4}
# the rate reported by default: the one the program assumes for every model above before it
# finds a device (DataExchanger.GetSampleFrequence), which sizes its delay controls
DEFAULT_SAMPLE_FREQUENCY = 48

FLAG_READ = 0x10
TERMINATOR = 0x0D

# request lengths of the commands with a fixed size: (read, write)
FIXED_LENGTHS = {
    ord("A"): (7, 7),
    ord("D"): (7, 7),
    ord("P"): (7, 7),
    ord("i"): (6, 6),
    ord("v"): (6, 6),
    ord("p"): (7, 8),
    ord("g"): (6, 30),
    ord("d"): (6, 42),
    ord("O"): (6, 10),
}

GAIN_SIZE = 24
DELAY_SIZE = 36
PHASE_SIZE = 2
THRESHOLD_SIZE = 4
MIXER_SIZE = 90
PIN_SIZE = 16
BIQUAD_SIZE = 12   # data bytes of an EQ/filter read reply (18-byte frame)
REAL_VALUES_SIZE = 9   # the settings bytes of an EQ/filter (BiQuadCalculator.RealValuesLength)
INFO_SIZE = 20
VU_INPUTS = 10
VU_OUTPUTS = 12

# silence after which an incomplete request is taken as it is (raw text) or dropped
SILENCE = 0.03


def checksum(data):
    return sum(data) & 0xFF


def fit(data, size):
    """data cut or padded with zeros to size bytes"""
    return bytes(data[:size]) + bytes(max(0, size - len(data)))


class Preset:
    """The settings of one preset, as after factory defaults."""

    def __init__(self):
        # levels 0 (no attenuation); bytes 12..23 as the program writes them for unmuted channels
        self.gain = bytes(12) + bytes([40] * 12)
        self.delay = bytes(DELAY_SIZE)
        self.phase = bytes(PHASE_SIZE)
        # switching-off delay 6, rows 1..3 disabled
        self.thresholds = bytes([6, 0xFF, 0xFF, 0xFF])
        mixer = bytearray(MIXER_SIZE)
        mixer[81:84] = b"\xFF\xFF\xFF"   # EQ/filter/delay preset links undefined
        mixer[85] = 5                     # back-fade delay
        mixer[86] = 0xFF                  # threshold disabled
        self.mixers = {component: bytes(mixer) for component in range(1, 5)}
        # no PIN: FF FF FF FF with checksum byte 0
        self.pin = bytes([0xFF] * 4) + bytes(PIN_SIZE - 4)
        self.volume_adaption = False
        # (command, component) -> EQ/filter payload as written
        self.biquads = {}


class Device:
    def __init__(self, model, firmware, sample_frequency, preset, log):
        self.identity = MODELS[model]
        self.firmware = firmware
        self.sample_frequency = sample_frequency
        self.presets = [Preset() for _ in range(4)]
        self.active = preset
        self.muted = False
        self.log = log
        self.started = time.monotonic()
        # firmware upload: lines received and the image they describe (address -> byte)
        self.firmware_lines = 0
        self.firmware_image = {}
        self.firmware_base = 0

    # ---- replies ----

    @staticmethod
    def frame(request, data):
        reply = bytes([0x07, request[1] | 0x80, request[2], request[3]]) + bytes(data) + bytes([TERMINATOR])
        return reply + bytes([checksum(reply)])

    def ack(self, request, error=0):
        return self.frame(request, [error])

    # ---- requests ----

    def identification(self, request):
        status = self.active | (0x08 if self.presets[self.active].volume_adaption else 0)
        reply = bytes([0x07, 0x81, 0x00, status]) + self.identity + bytes([self.firmware, self.sample_frequency, TERMINATOR])
        return reply + bytes([checksum(reply)])

    def request(self, request):
        """answers one framed request (07 cmd component status data.. 0D sum)"""
        command, component, status = request[1], request[2], request[3]
        data = request[4:-2]
        reading = bool(status & FLAG_READ)
        preset = self.presets[status & 0x03]

        if command == ord("P"):
            self.active = data[0] & 0x03
            self.muted = bool(data[0] & 0x80)
            return self.ack(request[:3] + bytes([(status & 0xFC) | self.active]))
        if command == ord("A"):
            preset.volume_adaption = data[0] != 0
            return self.ack(request)
        if command == ord("D"):
            self.presets[status & 0x03] = Preset()
            return self.ack(request)
        if command == ord("i"):
            return self.frame(request, self.information())
        if command == ord("v"):
            return self.frame(request, self.vu_meters())
        if command == ord("g"):
            if reading:
                return self.frame(request, preset.gain)
            preset.gain = fit(data, GAIN_SIZE)
            return self.ack(request)
        if command == ord("d"):
            if reading:
                return self.frame(request, preset.delay)
            preset.delay = fit(data, DELAY_SIZE)
            return self.ack(request)
        if command == ord("p"):
            if reading:
                return self.frame(request, preset.phase)
            preset.phase = fit(data, PHASE_SIZE)
            return self.ack(request)
        if command == ord("O"):
            if reading:
                return self.frame(request, fit(preset.thresholds, THRESHOLD_SIZE + 2))
            preset.thresholds = fit(data, THRESHOLD_SIZE)
            return self.ack(request)
        if command == ord("m"):
            if component == 5:
                if reading:
                    return self.frame(request, fit(preset.pin, MIXER_SIZE))
                preset.pin = fit(data, PIN_SIZE)
                return self.ack(request)
            if component in preset.mixers:
                if reading:
                    return self.frame(request, preset.mixers[component])
                preset.mixers[component] = fit(data, MIXER_SIZE)
                return self.ack(request)
            return self.ack(request, 3)   # no such mixer

        # EQ bands, filters and any other component store: the payload is kept as written. A
        # write carries the biquad coefficients followed by the filter's settings (SerialCom
        # appends rawValue to value); a read answers the settings, the last REAL_VALUES_SIZE bytes.
        if reading:
            payload = preset.biquads.get((command, component), b"")
            return self.frame(request, fit(payload[-REAL_VALUES_SIZE:], BIQUAD_SIZE))
        preset.biquads[(command, component)] = bytes(data)
        return self.ack(request)

    def information(self):
        """the 20 info bytes (DeviceInformationData.SetRawInfoData) from the active preset"""
        mixer = self.presets[self.active].mixers[1]
        info = bytearray(INFO_SIZE)
        info[0] = mixer[84] & 0x03                                   # input signal trigger
        info[1] = self.active if mixer[81] == 0xFF else mixer[81]   # EQ preset
        info[2] = self.active if mixer[82] == 0xFF else mixer[82]   # filter preset
        info[3] = self.active if mixer[83] == 0xFF else (mixer[83] & 0x7F) | 0x80   # delay preset, bit 7 linked
        info[4] = 0                                                  # connection type
        rate = {1: 48000, 2: 96000, 3: 144000, 4: 192000}.get(self.sample_frequency, 48000)
        info[5] = 48 * 32000 // rate - 1                             # input at 48 kHz
        info[6] = 40                                                 # noise gate -20 dB, off
        return bytes(info)

    def vu_meters(self):
        """10 input and 12 output meters (byte = 167 + dB): a slowly swinging test signal on the
        inputs, the outputs attenuated by the active preset's gain, silent when muted"""
        t = time.monotonic() - self.started
        inputs = [int(147 + 10 * math.sin(t * math.pi + i)) for i in range(VU_INPUTS)]
        gain = self.presets[self.active].gain
        outputs = []
        for i in range(VU_OUTPUTS):
            if self.muted or gain[i] == 0xFF:
                outputs.append(0)
            else:
                outputs.append(max(0, inputs[i % VU_INPUTS] - gain[i] // 2))
        return bytes(inputs + outputs)

    def firmware_line(self, line):
        """one Intel HEX record of a firmware upload; ack 07 B0 00 status error 0D sum"""
        error = 0
        try:
            record = bytes.fromhex(line[1:].decode("ascii"))
            if line[:1] != b":" or len(record) != record[0] + 5 or checksum(record) != 0:
                raise ValueError("bad record")
            kind, address, payload = record[3], (record[1] << 8) | record[2], record[4:-1]
            self.firmware_lines += 1
            if kind == 0x00:
                for offset, value in enumerate(payload):
                    self.firmware_image[self.firmware_base + address + offset] = value
            elif kind == 0x04:
                self.firmware_base = ((payload[0] << 8) | payload[1]) << 16
            elif kind == 0x01:
                self.install_firmware()
        except ValueError:
            error = 1
        reply = bytes([0x07, 0xB0, 0x00, self.active, error, TERMINATOR])
        return reply + bytes([checksum(reply)])

    def install_firmware(self):
        """end of the image: a header "RZFW", identity, version byte names the firmware"""
        header = bytes(self.firmware_image.get(a, 0) for a in range(9))
        if header[:4] == b"RZFW" and header[4:8] == self.identity:
            self.firmware = header[8]
            self.log("firmware %d.%d installed (%d lines)" % (self.firmware >> 4, self.firmware & 0x0F, self.firmware_lines))
        else:
            self.log("firmware image not for this device, kept %d.%d" % (self.firmware >> 4, self.firmware & 0x0F))
        self.firmware_image = {}
        self.firmware_base = 0

    def console(self, text):
        """raw text of the program's terminal: a line per command, each answered from the state"""
        answers = []
        for command in text.decode("ascii", "replace").replace("\r", "\n").split("\n"):
            command = command.strip()
            if not command:
                continue
            word = command.split()[0].lower()
            if word == "help":
                answer = "commands: help, id, ver, preset, sf, fw"
            elif word == "id":
                answer = "model " + self.identity.decode("ascii")
            elif word == "ver":
                answer = "firmware %d.%d" % (self.firmware >> 4, self.firmware & 0x0F)
            elif word == "preset":
                answer = "preset %d%s" % (self.active + 1, " muted" if self.muted else "")
            elif word == "sf":
                answer = "sample frequency code %d" % self.sample_frequency
            elif word == "fw":
                answer = "%d firmware lines received" % self.firmware_lines
            else:
                answer = "unknown command '%s'" % command
            answers.append("> %s\r\n%s\r\n" % (command, answer))
        return "".join(answers).encode("ascii", "replace")


def request_length(buffer):
    """length of the request at the start of buffer: n when known, 0 when more bytes are
    needed, -1 when the length is not fixed (then the whole buffer is the request)"""
    if len(buffer) < 2:
        return 0
    if buffer[1] == 0x80:
        return 9
    if len(buffer) < 4:
        return 0
    reading = bool(buffer[3] & FLAG_READ)
    command = buffer[1]
    if command in FIXED_LENGTHS:
        return FIXED_LENGTHS[command][0 if reading else 1]
    if reading:
        return 6
    if command == ord("m"):
        return 6 + (PIN_SIZE if buffer[2] == 5 else MIXER_SIZE)
    return -1


def valid(request):
    return len(request) >= 6 and request[-2] == TERMINATOR and request[-1] == checksum(request[:-1])


def hex_line_length(buffer):
    """characters of an Intel HEX record starting at buffer[0] == ':' (0 if not yet known)"""
    try:
        return 11 + 2 * int(buffer[1:3].decode("ascii"), 16) if len(buffer) >= 3 else 0
    except ValueError:
        return -1


def serve(device, master, log, running):
    buffer = b""
    last = time.monotonic()
    while running[0]:
        ready, _, _ = select.select([master], [], [], SILENCE)
        if ready:
            try:
                chunk = os.read(master, 4096)
            except OSError:
                chunk = b""
            if chunk:
                buffer += chunk
                last = time.monotonic()
        quiet = time.monotonic() - last >= SILENCE

        while buffer:
            reply = None
            if buffer[0] == 0x07:
                n = request_length(buffer)
                if n == -1:
                    n = len(buffer) if valid(buffer) else 0
                if n == 0 or len(buffer) < n:
                    if quiet:
                        log("dropped incomplete request " + buffer.hex())
                        buffer = b""
                    break
                request, buffer = buffer[:n], buffer[n:]
                if request[1] == 0x80:
                    if request[-1] == checksum(request[:-1]):
                        reply = device.identification(request)
                elif valid(request):
                    reply = device.request(request)
                if reply is None:
                    log("dropped invalid request " + request.hex())
                    continue
                log("%s -> %s" % (request.hex(), reply.hex()))
            elif buffer[:1] == b":" and 0 < hex_line_length(buffer) <= len(buffer):
                n = hex_line_length(buffer)
                line, buffer = buffer[:n], buffer[n:]
                reply = device.firmware_line(line)
                log("firmware line %s -> %s" % (line.decode("ascii", "replace"), reply.hex()))
            elif quiet:
                text, buffer = buffer, b""
                if text[:1] == b":":
                    reply = device.firmware_line(text)
                else:
                    reply = device.console(text)
                log("text %r -> %r" % (text, reply))
            else:
                break
            if reply:
                os.write(master, reply)


def create_link(path):
    """the given link, or the first free /dev/ttyUSB<n>; a link left dangling by a stand-in
    that was killed (SIGKILL) is taken over"""
    def link(name):
        if os.path.islink(name) and not os.path.exists(name):
            try:
                os.unlink(name)
            except OSError:
                pass
        try:
            os.symlink(slave_name, name)
            return True
        except FileExistsError:
            return False

    if path:
        if not link(path):
            sys.exit("dsp_device: %s exists" % path)
        return path
    n = 0
    while not link("/dev/ttyUSB%d" % n):
        n += 1
    return "/dev/ttyUSB%d" % n


def main():
    global slave_name
    parser = argparse.ArgumentParser(description="DSP device stand-in on a pty")
    parser.add_argument("--model", choices=sorted(MODELS), default="8to12AS")
    parser.add_argument("--firmware", default="1.7", help="version major.minor, e.g. 1.7")
    parser.add_argument("--sample-frequency", type=int, choices=sorted(SAMPLE_FREQUENCIES), default=DEFAULT_SAMPLE_FREQUENCY, help="kHz")
    parser.add_argument("--preset", type=int, choices=[1, 2, 3, 4], default=1, help="active preset at start")
    parser.add_argument("--link", help="link name for the program's end (default: first free /dev/ttyUSB<n>)")
    parser.add_argument("-v", "--verbose", action="store_true", help="log every exchange to stderr")
    args = parser.parse_args()

    major, _, minor = args.firmware.partition(".")
    firmware = (int(major) << 4) | int(minor or 0)

    def log(message):
        if args.verbose:
            print("dsp_device %.3f: %s" % (time.time(), message), file=sys.stderr, flush=True)

    device = Device(args.model, firmware, SAMPLE_FREQUENCIES[args.sample_frequency], args.preset - 1, log)

    master, slave = os.openpty()
    tty.setraw(slave)
    # the slave stays open here too, so reads on the master never fail while the program
    # has closed its end
    slave_name = os.ttyname(slave)
    link = create_link(args.link)

    running = [True]

    def stop(signum, frame):
        running[0] = False

    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    signal.signal(signal.SIGHUP, stop)

    try:
        print(link, flush=True)
        serve(device, master, log, running)
    finally:
        try:
            os.unlink(link)
        except OSError:
            pass
        os.close(master)
        os.close(slave)


if __name__ == "__main__":
    main()

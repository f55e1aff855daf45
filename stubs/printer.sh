#!/usr/bin/env bash
# Sets up the stand-in printer: Debian's cups-pdf virtual printer behind a local CUPS, made the
# default destination, so that `lp` (and so Render.PrintPdf) prints to a PDF in cups-pdf's output
# folder ("Out" in /etc/cups/cups-pdf.conf, ${HOME}/PDF by default). Its paper is Letter, as the
# forms' is, so that CUPS prints their pages unscaled. Safe to run again.
set -euo pipefail
if ! command -v cupsd >/dev/null || [ ! -e /usr/lib/cups/backend/cups-pdf ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq cups printer-driver-cups-pdf >/dev/null
fi
pgrep -x cupsd >/dev/null || cupsd
for _ in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -p PDF -o PageSize=Letter
lpadmin -d PDF

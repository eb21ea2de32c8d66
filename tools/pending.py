#!/usr/bin/env python3
"""Recomputes the Pending list of src/Game.csproj: starts with every file in the build, builds, moves
each file that has an error to Pending, and repeats until the build is green. Run from anywhere."""
import os, re, subprocess, sys

root = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
project = os.path.join(root, 'src', 'Game.csproj')
block = re.compile(r'(  <ItemGroup Label="Pending">\n)(?:    <Pending [^\n]*\n)*(  </ItemGroup>)')

def write(pending):
    text = open(project).read()
    items = ''.join('    <Pending Include="%s" />\n' % f for f in sorted(pending))
    open(project, 'w').write(block.sub(lambda m: m.group(1) + items + m.group(2), text))

pending = set()
write(pending)
for round in range(100):
    out = subprocess.run(['dotnet', 'build', project, '-nologo', '-v', 'q', '-clp:NoSummary'], capture_output=True, text=True).stdout
    failing = set()
    for line in out.splitlines():
        m = re.match(r'\s*(.+?\.cs)\(\d+,\d+\): error ', line)
        if m:
            path = os.path.relpath(os.path.abspath(os.path.join(root, 'src', m.group(1))), os.path.join(root, 'src'))
            if path.startswith('..'):
                sys.exit('an error outside src/: ' + line)
            failing.add(path.replace(os.sep, '/'))
    print('round %d: %d files with errors' % (round, len(failing)))
    if not failing:
        break
    pending |= failing
    write(pending)
print('%d files pending' % len(pending))

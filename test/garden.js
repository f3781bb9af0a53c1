const test = require('node:test');
const assert = require('node:assert');
const fs = require('node:fs');
const { execFileSync } = require('node:child_process');
const { chromium } = require('playwright-core');

// Under Mono, Garden.exe finds the browser by a name with backslashes and starts it with slashes.
const home = fs.mkdtempSync('/tmp/garden-');
const share = home + '/.local/share';
const game = share + '/AlphabetGarden';
const recorder = share + '/Google/Chrome/Application/chrome.exe';
fs.mkdirSync(share + '/Google/Chrome/Application', { recursive: true });
fs.writeFileSync(recorder, '#!/bin/sh\nprintf "%s\\n" "$@" >"$0.args"\n', { mode: 0o755 });
fs.symlinkSync(recorder, share + '/Google\\Chrome\\Application\\chrome.exe');
fs.mkdirSync(game);
fs.writeFileSync(game + '/index.html', 'stale');
let args;

test('Garden.exe writes its page and opens it in an app window', async () => {
  execFileSync('mono', ['bin/Debug/net48/Garden.exe'], { env: { ...process.env, HOME: home } });
  for (let i = 0; i < 50 && !fs.existsSync(recorder + '.args'); i++)
    await new Promise(done => setTimeout(done, 100));
  args = fs.readFileSync(recorder + '.args', 'utf8').split('\n');
  assert.equal(fs.readFileSync(game + '/index.html', 'utf8'), fs.readFileSync('src/garden.html', 'utf8'));
  for (const arg of ['--user-data-dir=' + game + '/profile', '--autoplay-policy=no-user-gesture-required', '--app=file://' + game + '/index.html'])
    assert.ok(args.includes(arg), arg);
});

test('typing the asked letters plants flowers', async t => {
  const browser = await chromium.launch({ executablePath: '/usr/bin/chromium' });
  t.after(() => browser.close());
  const page = await browser.newPage();
  await page.addInitScript(() => speechSynthesis.speak = words => said = words.text);
  await page.goto(args.find(arg => arg.startsWith('--app=')).slice(6));
  const type = async keys => {
    for (const key of keys)
      await page.keyboard.press(key);
    return page.evaluate(() => [document.title, ask.textContent, garden.textContent, said]);
  };
  assert.deepEqual(await type('1'), ['Alphabet Garden', 'A', '', 'A']);
  assert.deepEqual(await type('b'), ['Alphabet Garden', 'A', '', 'Try again']);
  assert.deepEqual(await type('aB'), ['Alphabet Garden', 'C', 'AB', 'C']);
  assert.deepEqual(await type('CDEFGHIJKLMNOPQRSTUVWXYZ'), ['Alphabet Garden', 'A', '', 'Well done! A']);
});

// STAND-IN for Google's Time Zone API (a web service), on 127.0.0.1. Answers
// GET ...?location=LAT,LNG&timestamp=SECONDS with that API's JSON: the zone is found from the
// coordinates by tz-lookup, its offsets and long name at that moment by Node's Intl.
//   node stubs/timezone-api/server.js PORT
const http = require("http");
const tzlookup = require("tz-lookup");

// Minutes east of UTC in force in zone at the instant.
function offsetMinutes(zone, date) {
  const parts = {};
  new Intl.DateTimeFormat("en-US", { timeZone: zone, hourCycle: "h23", year: "numeric", month: "numeric",
    day: "numeric", hour: "numeric", minute: "numeric", second: "numeric" })
    .formatToParts(date).forEach(p => { parts[p.type] = p.value; });
  const local = Date.UTC(parts.year, parts.month - 1, parts.day, parts.hour, parts.minute, parts.second);
  return Math.round((local - Math.floor(date.getTime() / 1000) * 1000) / 60000);
}

function answer(query) {
  const location = (query.get("location") || "").split(",").map(Number);
  const timestamp = Number(query.get("timestamp"));
  if (location.length !== 2 || location.some(isNaN) || !query.get("timestamp") || isNaN(timestamp))
    return { status: "INVALID_REQUEST", errorMessage: "location and timestamp are required" };
  let zone;
  try {
    zone = tzlookup(location[0], location[1]);
  } catch (e) {
    return { status: "ZERO_RESULTS" };
  }
  const date = new Date(timestamp * 1000);
  const year = date.getUTCFullYear();
  // Daylight saving only ever adds, so the standard offset is the smaller of midwinter's and midsummer's.
  const raw = Math.min(offsetMinutes(zone, new Date(Date.UTC(year, 0, 1))), offsetMinutes(zone, new Date(Date.UTC(year, 6, 1))));
  const now = offsetMinutes(zone, date);
  const name = new Intl.DateTimeFormat("en-US", { timeZone: zone, timeZoneName: "long" })
    .formatToParts(date).find(p => p.type === "timeZoneName").value;
  return { dstOffset: (now - raw) * 60, rawOffset: raw * 60, status: "OK", timeZoneId: zone, timeZoneName: name };
}

http.createServer((req, res) => {
  const body = JSON.stringify(answer(new URL(req.url, "http://127.0.0.1").searchParams), null, 2);
  res.writeHead(200, { "Content-Type": "application/json; charset=UTF-8" });
  res.end(body);
}).listen(Number(process.argv[2] || 8766), "127.0.0.1");

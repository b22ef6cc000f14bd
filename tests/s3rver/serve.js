// Test helper: runs the S3 server (npm's @20minutes/s3rver) on 127.0.0.1 for the S3 plug-in's
// tests. Usage: node serve.js <data folder> <port> <bucket>. It takes the access key S3RVER only
// (its signature check disagrees with the SDK's on listings, so signatures are not compared) and
// prints "listening" once it accepts requests.
const S3rver = require('@20minutes/s3rver');

const [directory, port, bucket] = process.argv.slice(2);
new S3rver({ address: '127.0.0.1', port: Number(port), directory, silent: true, allowMismatchedSignatures: true, configureBuckets: [{ name: bucket, configs: [] }] })
  .run()
  .then(() => console.log('listening'), (err) => { console.error(err); process.exit(1); });

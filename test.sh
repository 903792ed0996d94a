#!/usr/bin/env bash
# 在干净的 Debian 上安装所需软件包、生成 GB2312 区域、启动 PostgreSQL，构建 ElleRa 并运行全部测试。
set -eo pipefail
export DOTNET_NOLOGO=1 DOTNET_CLI_TELEMETRY_OPTOUT=1
cd "$(dirname "$0")"

need=""
for p in mono-complete libgdiplus xvfb xauth unixodbc odbc-postgresql locales postgresql gcc; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
locale -a | grep -qi '^zh_CN.gb2312$' || localedef -i zh_CN -f GB2312 zh_CN.GB2312

# 测试用 PostgreSQL：端口、库、用户与 tests/ElleRa.Tests/App.config 的连接串一致
PGPORT=54329
PGDATA=/tmp/ellera-pg
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | tail -n 1)
if ! "$PGBIN/pg_isready" -q -h 127.0.0.1 -p $PGPORT; then
    rm -rf $PGDATA; mkdir -p $PGDATA; echo ellera > $PGDATA.pw; chown postgres $PGDATA $PGDATA.pw
    runuser -u postgres -- "$PGBIN/initdb" -A md5 -U postgres --pwfile=$PGDATA.pw -D $PGDATA >/dev/null
    runuser -u postgres -- "$PGBIN/pg_ctl" -s -w -D $PGDATA -l $PGDATA/log \
        -o "-p $PGPORT -k /tmp -c listen_addresses=127.0.0.1" start
    PGPASSWORD=ellera psql -q -h 127.0.0.1 -p $PGPORT -U postgres \
        -c "CREATE USER ellera PASSWORD 'ellera'" -c "CREATE DATABASE ellera OWNER ellera"
fi

dotnet build example -nologo -v q -clp:ErrorsOnly
dotnet build tests/ElleRa.Tests -c Release -nologo -v q -clp:ErrorsOnly
export PATH="$PWD/stubs:$PATH" LANG=zh_CN.GB2312
out=tests/ElleRa.Tests/bin/Release/net48
# 运行器放在 ElleRa.dll 旁且不另建应用程序域：ElleRa 按 AppDomain.BaseDirectory 找自己的 dll 与日志，
# 测试的 App.config 即运行器的配置
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/{xunit.console.exe,*.dll} $out/
cp $out/ElleRa.Tests.dll.config $out/xunit.console.exe.config
cd $out
timeout 1200 xvfb-run -a mono xunit.console.exe ElleRa.Tests.dll -noappdomain -parallel none | tee /tmp/ellera-tests.log || true
awk '/^=== TEST EXECUTION SUMMARY ===/{s=1} s&&/Total:/{for(i=1;i<=NF;i++){if($i=="Failed:"||$i=="Errors:")f+=$(i+1);if($i=="Total:")t=$(i+1);if($i=="Skipped:")k=$(i+1)}} END{gsub(",","",f);gsub(",","",t);gsub(",","",k);print t-f-k " passed, " f " failed"; exit (f>0||t==0)}' /tmp/ellera-tests.log

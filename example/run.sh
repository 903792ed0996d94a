#!/usr/bin/env bash
# 构建并运行示例：./example/run.sh 中国 123.45（需先按 README 装好 mono 与 zh_CN.GB2312 区域，test.sh 会装）
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q -clp:ErrorsOnly >/dev/null
LANG=zh_CN.GB2312 mono bin/Debug/net48/Example.exe "$@"

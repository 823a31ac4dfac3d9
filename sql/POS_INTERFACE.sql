-- 接口参数
CREATE TABLE IF NOT EXISTS POS_INTERFACE (
    ID        integer PRIMARY KEY,
    NAME      text,
    APPKEY    text,
    APPSECRET text,
    URL       text,
    VAL1      text,
    VAL2      text,
    VAL3      text,
    VAL4      text
);

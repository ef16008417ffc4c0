-- Banco da loja: as tabelas e colunas que o Atualizador Fiscal (001) e o serviço (002) leem e gravam.

-- Atualizador Fiscal
CREATE TABLE tblNCM (
    NO_Capitulo VARCHAR(2),
    NO_Posicao VARCHAR(4),
    NO_Subposicao1 VARCHAR(5),
    NO_Subposicao2 VARCHAR(6),
    NO_Item VARCHAR(7),
    NO_NCM VARCHAR(8) PRIMARY KEY,
    DS_NCM VARCHAR(1200),
    PC_IF DECIMAL(7,2),
    PC_IFI DECIMAL(7,2),
    PC_IE DECIMAL(7,2),
    PC_IM DECIMAL(7,2)
);

CREATE TABLE tblCEST (
    NO_NCM VARCHAR(8),
    NO_CEST VARCHAR(7),
    NM_DESCRICAO VARCHAR(500)
);

CREATE TABLE Produtos (
    CódigoDeBarra VARCHAR(20) PRIMARY KEY,
    NomeDoProduto VARCHAR(120),
    NO_Codigo_NCM VARCHAR(8),
    NO_CEST VARCHAR(7),
    PC_IBPT DECIMAL(7,2),
    OrigemDoProduto INT,
    DT_Alteracao DATETIME
);

CREATE TABLE tblPis_Cofins_Natureza (
    NO_CST VARCHAR(2),
    DS_Grupo VARCHAR(50),
    CD_Naturaza VARCHAR(3),
    DS_Natureza VARCHAR(550),
    NO_NCM VARCHAR(550),
    PC_PIS DECIMAL(7,2),
    PC_Cofins DECIMAL(7,2),
    NO_Competencia_inicio VARCHAR(8),
    NO_Competencia_fim VARCHAR(8),
    NO_Versao INT
);

CREATE TABLE tblCodigosReg1400 (
    Codigo VARCHAR(20),
    Descricao VARCHAR(500),
    DT_Inicio VARCHAR(8),
    DT_Final VARCHAR(8),
    UF VARCHAR(2)
);

CREATE TABLE tblCidades (
    ID_Cidade INT PRIMARY KEY,
    NM_Cidade VARCHAR(100),
    ID_TOM VARCHAR(4)
);

CREATE TABLE tblICMS_CD_ajustes (
    DS_UF VARCHAR(2),
    CD_Ajuste VARCHAR(10),
    DS_Ajuste VARCHAR(1000),
    DT_Ajuste VARCHAR(10)
);

CREATE TABLE tblParametros_empresa (
    UF VARCHAR(2)
);

-- Serviço melvelin_servidor
CREATE TABLE tblSysTerminais (
    HD VARCHAR(100),
    ID_Empresa INT,
    Status INT
);

CREATE TABLE tblUsuarios (
    ID INT PRIMARY KEY,
    NM_Usuario VARCHAR(100)
);

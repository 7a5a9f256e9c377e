-- Stand-in for DentWeb's USP_병원기본정보읽기, written for this project: the clinic's basic information.
SELECT sz요양기관번호, sz사업자등록번호, n병원구분, sz치과이름, sz대표자이름, sz주소, sz전화번호
FROM TB_병원기본정보
ORDER BY nID

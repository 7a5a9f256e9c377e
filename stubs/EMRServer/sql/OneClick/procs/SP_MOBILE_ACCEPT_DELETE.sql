-- Stand-in for OneClick's SP_MOBILE_ACCEPT_DELETE, written for this project: removes one check-in.
DELETE FROM TB_ACCEPT WHERE accept_id = @AcceptId

<?xml version="1.0"?>
<!-- Summaries of a content type (recalls, bulletins, codes, ...): one line each, linked to its detail. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:param name="paramBaseVehicleId"/>
  <xsl:param name="paramVehicleDescription"/>
  <xsl:template match="/">
    <html>
      <link rel="stylesheet" type="text/css" href="../css/shared.css"/>
      <head><title><xsl:value-of select="$paramVehicleDescription"/></title></head>
      <body>
        <xsl:if test="not(//Applications/*)">No documents were found.</xsl:if>
        <xsl:for-each select="//Applications/*">
          <div class="summary" applicationId="{ApplicationID}">
            <xsl:choose>
              <xsl:when test="Links/Link[Rel='Self']">
                <a href="mellarelLink://{Links/Link[Rel='Self']/Href}"><xsl:value-of select="DisplayName"/></a>
              </xsl:when>
              <xsl:otherwise><xsl:value-of select="DisplayName"/></xsl:otherwise>
            </xsl:choose>
            <xsl:for-each select="*[not(self::ApplicationID or self::DisplayName or self::Links)]">
              <span class="{local-name()}"><xsl:text> </xsl:text><xsl:value-of select="."/></span>
            </xsl:for-each>
          </div>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>

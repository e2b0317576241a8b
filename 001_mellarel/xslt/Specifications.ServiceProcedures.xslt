<?xml version="1.0"?>
<!-- The service procedures of a specification: a titled list, each procedure's content as it comes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html"/>
  <xsl:param name="paramTitle"/>
  <xsl:template match="/ServiceProcedures">
    <div class="serviceProcedures">
      <h4><xsl:value-of select="$paramTitle"/></h4>
      <xsl:for-each select="ServiceProcedure">
        <div class="serviceProcedure"><xsl:copy-of select="node()[not(self::Sequence)]"/></div>
      </xsl:for-each>
    </div>
  </xsl:template>
</xsl:stylesheet>
